/// <summary>
/// Life circle: the caster holding it recovers the given amount more action at the start of its
/// turns.
/// </summary>
public class CircleOfLifeEffect : Effect
{
    private Modifier_Add m_modifier;

    public CircleOfLifeEffect(BattleObject source, float amount) : base(source)
    {
        m_modifier = new Modifier_Add(ModifierType.MT_Caster_ActionGain, this, amount);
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
        return new object[] { m_modifier.AddNumber };
    }
}
