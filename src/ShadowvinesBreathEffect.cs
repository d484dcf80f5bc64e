/// <summary>
/// Tied by Shadowvine: the caster holding it recovers 50 less action at the start of its turns.
/// </summary>
public class ShadowvinesBreathEffect : Effect
{
    private Modifier_Sub m_modifier;

    public ShadowvinesBreathEffect(BattleObject source) : base(source)
    {
        m_modifier = new Modifier_Sub(ModifierType.MT_Caster_ActionGain, this, 50f);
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
}
