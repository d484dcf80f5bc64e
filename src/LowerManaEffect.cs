/// <summary>
/// Meditation: the caster's next spell costs the given mana less; the next cast ends it.
/// </summary>
public class LowerManaEffect : Effect
{
    private Modifier_Sub m_modifier;

    public LowerManaEffect(BattleObject source, float mana) : base(source)
    {
        m_modifier = new Modifier_Sub(ModifierType.MT_Card_CalcCost, this, mana);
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

    private Response OnCast(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        DetachFromTarget((BattleObject)data);
        return Response.R_OK;
    }

    public override object[] GetInsteadUnits()
    {
        return new object[] { m_modifier.SubNumber };
    }
}
