/// <summary>
/// Call of Nature: the caster's next creature spell costs 150 less; casting one ends it.
/// </summary>
public class CallOfNatureEffect : Effect
{
    private Modifier_Sub m_modifier;

    public CallOfNatureEffect(BattleObject source) : base(source)
    {
        m_modifier = new Modifier_Sub(ModifierType.MT_Card_CalcCost, this, 150f);
        m_modifier.m_checkDelegate = IsCreature;
    }

    protected override void EffectOnImpl(BattleObject attachedTarget)
    {
        Caster caster = attachedTarget as Caster;
        if (caster != null)
        {
            m_modifier.SetTarget(caster.m_hand);
            GetHandler().RegisterEvent(BattleEventType.BE_PostCast, this, OnCast, caster, caster);
        }
    }

    protected override void EffectOffImpl(BattleObject attachedTarget)
    {
        Caster caster = attachedTarget as Caster;
        if (caster != null)
        {
            m_modifier.DetachFromTarget(caster.m_hand);
            GetHandler().UnregisterEvent(BattleEventType.BE_PostCast, this, caster);
        }
    }

    private bool IsCreature(BattleObject bo, ModifierType type)
    {
        Card card = bo as Card;
        return card != null && card.GetProperty().m_type == CardType.CT_Creature;
    }

    private Response OnCast(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        BattleEventDesc_CardUsing desc = eventDesc as BattleEventDesc_CardUsing;
        if (desc != null && IsCreature(desc.m_usedCard, ModifierType.MT_Card_CalcCost))
        {
            DetachFromTarget((BattleObject)data);
        }
        return Response.R_OK;
    }
}
