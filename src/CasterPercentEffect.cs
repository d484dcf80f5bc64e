/// <summary>
/// An effect on a caster that raises one of its values (a modifier type) by the given percent.
/// </summary>
public abstract class CasterPercentEffect : Effect
{
    private Modifier_AddPercentage m_modifier;

    protected CasterPercentEffect(BattleObject source, ModifierType type, float percent) : base(source)
    {
        m_modifier = new Modifier_AddPercentage(type, this, percent / 100f);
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
