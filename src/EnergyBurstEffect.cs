/// <summary>
/// Power Amplification: the next spell its caster uses ends it; if that spell is a sorcery, its
/// attack is doubled.
/// </summary>
public class EnergyBurstEffect : Effect
{
    private Modifier_AddPercentage m_modifier;

    public EnergyBurstEffect(BattleObject source) : base(source)
    {
        m_modifier = new Modifier_AddPercentage(ModifierType.MT_Card_CalcAttack, this, 1f);
        m_modifier.m_checkDelegate = IsSorcery;
    }

    protected override void EffectOnImpl(BattleObject attachedTarget)
    {
        Caster caster = attachedTarget as Caster;
        if (caster != null)
        {
            // The modifier is set on the caster's hand, so the cards played from it are the ones
            // that can gain the added attack.
            m_modifier.SetTarget(caster.m_hand);
            // The caster is passed as the event data, so OnUsed knows which target to drop once
            // that caster's next play is done.
            GetHandler().RegisterEvent(BattleEventType.BE_PostPlay, this, OnUsed, caster, caster);
        }
    }

    protected override void EffectOffImpl(BattleObject attachedTarget)
    {
        Caster caster = attachedTarget as Caster;
        if (caster != null)
        {
            m_modifier.DetachFromTarget(caster.m_hand);
            GetHandler().UnregisterEvent(BattleEventType.BE_PostPlay, this, caster);
        }
    }

    private bool IsSorcery(BattleObject bo, ModifierType type)
    {
        Card card = bo as Card;
        return card != null && card.GetProperty().m_type == CardType.CT_Sorcery;
    }

    private Response OnUsed(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        // Detaching runs EffectOffImpl, which removes the modifier and the listener, so the effect
        // ends after a single play, sorcery or not.
        DetachFromTarget((BattleObject)data);
        return Response.R_OK;
    }
}
