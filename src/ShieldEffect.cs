/// <summary>
/// Shield, in stacks: each stack makes the caster holding it immune once to the damage of a spell.
/// It ends when the last stack is used.
/// </summary>
public class ShieldEffect : Effect
{
    private int m_stack = 0;

    public ShieldEffect(BattleObject source) : base(source)
    {
    }

    /// <summary>
    /// Each target's status display is refreshed so that it shows the new stack count.
    /// </summary>
    public void AddStack(int stack)
    {
        m_stack += stack;
        foreach (BattleObject target in m_targets)
        {
            target.InvalidateUIStatus();
        }
    }

    protected override void EffectOnImpl(BattleObject attachedTarget)
    {
        if (attachedTarget is Caster)
        {
            // The holder is passed as the listener data, so BlockSpell can tell whether the life
            // change is on the holder itself.
            GetHandler().RegisterEvent(BattleEventType.BE_PreLifeChange, this, BlockSpell, attachedTarget, attachedTarget);
        }
    }

    protected override void EffectOffImpl(BattleObject attachedTarget)
    {
        GetHandler().UnregisterEvent(BattleEventType.BE_PreLifeChange, this, attachedTarget);
    }

    private Response BlockSpell(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        BattleEventDesc_LifeChange desc = eventDesc as BattleEventDesc_LifeChange;
        // Only a life loss on the holder, made by a card and typed as damage, is blocked while
        // stacks remain. Healing, damage from non-cards and changes to other objects pass through
        // unchanged.
        if (invoker != data || desc == null || m_stack <= 0 || !(desc.m_modder is Card)
            || desc.m_currAmount >= 0 || !Macro.IsNumericType(desc.m_type, NumericType.NT_Damage))
        {
            return Response.R_OK;
        }
        // The whole loss is cancelled. For example, a spell's -5 becomes 0, and the shield is
        // recorded as having affected the change.
        desc.m_currAmount = 0;
        desc.AddAffecter(this, Response.R_OK);
        // With one stack left, the decrement reaches 0 and the effect disposes itself. Otherwise
        // only the shown stack count is refreshed.
        if (--m_stack <= 0)
        {
            Dispose();
        }
        else
        {
            invoker.InvalidateUIStatus();
        }
        return Response.R_OK;
    }

    public override object[] GetInsteadUnits()
    {
        return new object[] { m_stack };
    }
}
