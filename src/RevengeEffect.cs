/// <summary>
/// Revenge: the caster's next attackable spell gains the given attack; casting one ends it.
/// </summary>
public class RevengeEffect : Effect
{
    private Modifier_Add m_modifier;

    public RevengeEffect(BattleObject source, float attack) : base(source)
    {
        m_modifier = new Modifier_Add(ModifierType.MT_Card_CalcAttack, this, attack);
        m_modifier.m_checkDelegate = IsAttackable;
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

    private bool IsAttackable(BattleObject bo, ModifierType type)
    {
        Card card = bo as Card;
        return card != null && card.GetProperty().m_attackable;
    }

    private Response OnCast(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        BattleEventDesc_CardUsing desc = eventDesc as BattleEventDesc_CardUsing;
        if (desc != null && IsAttackable(desc.m_usedCard, ModifierType.MT_Card_CalcAttack))
        {
            DetachFromTarget((BattleObject)data);
        }
        return Response.R_OK;
    }

    public override object[] GetInsteadUnits()
    {
        return new object[] { m_modifier.AddNumber };
    }
}
