/// <summary>
/// Wounded: the caster holding it takes the given percent more damage.
/// </summary>
public class WoundedEffect : Effect
{
    private Modifier_AddPercentage m_modifier;

    public WoundedEffect(BattleObject source, float percent) : base(source)
    {
        m_modifier = new Modifier_AddPercentage(ModifierType.MT_Caster_DamageTaken, this, percent / 100f);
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
