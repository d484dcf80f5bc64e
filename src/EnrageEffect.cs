/// <summary>
/// Enrage: the attack of every card of the caster holding it rises by the given percent.
/// </summary>
public class EnrageEffect : Effect
{
    private Modifier_AddPercentage m_modifier;

    public EnrageEffect(BattleObject source, float percent) : base(source)
    {
        m_modifier = new Modifier_AddPercentage(ModifierType.MT_Card_CalcAttack, this, percent / 100f);
    }

    protected override void EffectOnImpl(BattleObject attachedTarget)
    {
        if (attachedTarget is Caster)
        {
            m_modifier.SetTarget(attachedTarget);
        }
    }

    protected override void EffectOffImpl(BattleObject attachedTarget)
    {
        m_modifier.DetachFromTarget(attachedTarget);
    }

    public override object[] GetInsteadUnits()
    {
        return new object[] { m_modifier.Percentage * 100f };
    }
}
