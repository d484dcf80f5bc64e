/*
 * Attaching to a target creates a damage-taken percentage modifier on it, and detaching removes
 * that same modifier; attaching with a null target disposes the effect instead.
 */
using UnityEngine;

//扩展effect demo，炎咒，受到任意伤害翻倍
public class CurseOfFlameEffect : Effect
{
    private Modifier_AddPercentage m_modifier;

    public CurseOfFlameEffect(BattleObject source, BattleObject parent) : base(source, parent) {}

    protected override void EffectOnImpl(BattleObject attachedTarget)
    {
        if (attachedTarget != null)
        {
            // The modifier is stored in a field so that EffectOffImpl detaches the same instance.
            m_modifier = new Modifier_AddPercentage(ModifierType.MT_Caster_DamageTaken,
                this, 1f);            
            m_modifier.SetTarget(attachedTarget);
        }
        else
        {
            Dispose();
        }
    }

    protected override void EffectOffImpl(BattleObject detachedTarget)
    {
        if (detachedTarget != null)
        {
            // Relies on an earlier non-null attach having created m_modifier.
            m_modifier.DetachFromTarget(detachedTarget);
            m_modifier = null;
        }
    }

    public override object[] GetInsteadUnits()
    {
        return new object[] { 100f };
    }
}
