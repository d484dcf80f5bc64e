/// <summary>
/// Seals cards: a sealed card is unavailable (an MT_Card_IsAvailable flag set to false), so it has
/// no abilities and no attack and its own modifiers stop working, until the seal ends. One seal
/// may hold many cards; it holds nothing but cards.
/// </summary>
public class SealEffect : Effect
{
    private Modifier_Flag m_modifier;

    public SealEffect(BattleObject source) : base(source)
    {
        m_modifier = new Modifier_Flag(ModifierType.MT_Card_IsAvailable, null, false);
    }

    protected override void EffectOnImpl(BattleObject attachedTarget)
    {
        if (attachedTarget is Card)
        {
            m_modifier.SetTarget(attachedTarget);
        }
    }

    protected override void EffectOffImpl(BattleObject attachedTarget)
    {
        m_modifier.DetachFromTarget(attachedTarget);
    }
}
