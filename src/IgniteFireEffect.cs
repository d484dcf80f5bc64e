/// <summary>
/// Fire source: the sorceries of the caster holding it gain 50 attack.
/// </summary>
public class IgniteFireEffect : Effect
{
    /// <summary>
    /// Built once per effect and reused: on attaches it to a Caster, off detaches it.
    /// </summary>
    private Modifier_Add m_modifier;

    public IgniteFireEffect(BattleObject source) : base(source)
    {
        m_modifier = new Modifier_Add(ModifierType.MT_Card_CalcAttack, this, 50f);
        // The modifier adds 50 to every MT_Card_CalcAttack, but this check lets it apply only to
        // cards whose property type is CT_Sorcery.
        m_modifier.m_checkDelegate = IsSorcery;
    }

    protected override void EffectOnImpl(BattleObject attachedTarget)
    {
        // Only a Caster gets the modifier; other targets are skipped on, though off still detaches
        // from them.
        if (attachedTarget is Caster)
        {
            m_modifier.SetTarget(attachedTarget);
        }
    }

    protected override void EffectOffImpl(BattleObject attachedTarget)
    {
        m_modifier.DetachFromTarget(attachedTarget);
    }

    private bool IsSorcery(BattleObject bo, ModifierType type)
    {
        Card card = bo as Card;
        return card != null && card.GetProperty().m_type == CardType.CT_Sorcery;
    }
}
