/// <summary>
/// Shadow Eroding, held by a caster in stacks: at the start of each of its holder's turns the
/// holder loses 1 life for each stack and the holder's target gains as much.
/// </summary>
public class ShadowErodingEffect : Effect
{
    private int m_stack = 0;

    public ShadowErodingEffect(BattleObject source) : base(source)
    {
    }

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
            GetHandler().RegisterEvent(BattleEventType.BE_OnBeginTurn, this, Erode, attachedTarget);
        }
    }

    protected override void EffectOffImpl(BattleObject attachedTarget)
    {
        GetHandler().UnregisterEvent(BattleEventType.BE_OnBeginTurn, this, attachedTarget);
    }

    private Response Erode(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        Caster holder = invoker as Caster;
        if (holder == null || holder.m_dead || m_stack <= 0)
        {
            return Response.R_OK;
        }
        holder.LoseLifeBy(this, m_stack);
        Caster target = GetHandler().m_battleController.GetTarget(holder);
        if (target != null && !target.m_dead)
        {
            target.GainLifeBy(this, m_stack);
        }
        return Response.R_OK;
    }

    public override object[] GetInsteadUnits()
    {
        return new object[] { m_stack };
    }
}
