/*
 * FrostBolt is a sorcery that gains 100 attack against a frozen target and removes the freeze once
 * it hits. OnCastCalculate charges the AI for the freeze turns it throws away. A status-change
 * listener keeps the displayed bonus current between OnBorn and OnTerminate.
 */
using System.Collections.Generic;

public class FrostBolt : Sorcery
{
    public FrostBolt() : base()
    {
    }

    /// <summary>
    /// The target's remaining freeze turns are valued through the freeze gain function with a final
    /// argument of -1 and added to otherCost. A target with no freeze yields a value of 0 turns.
    /// </summary>
    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter param = AI_Parameter.GetInstance();

        Caster caster = GetTarget();

        float value = caster.GetCasterStatusRemainTurns(CasterStatus.CS_FREEZE);

        List<BattleObject> targets = new List<BattleObject>() { caster };

        float spend = param.GetEffectGainValue(CasterStatus.CS_FREEZE.ToString(), value, targets, -1);

        otherCost += spend;

        return 0;
    }

    protected override void CastImpl()
    {
        // The attack runs before the freeze is removed, so GetAttack still sees the frozen target.
        base.CastImpl();

        Caster caster = GetTarget();

        if (caster.CheckHasStatus(CasterStatus.CS_FREEZE))
        {
            // The freeze status is removed with no source object.
            caster.UnmodStatus(null, CasterStatus.CS_FREEZE);
        }
    }

    protected override void OnBorn()
    {
        base.OnBorn();

        EventHandler handler = new EventHandler(CheckFreeze);
        // The bonus in GetAttack follows the target's status, so status changes refresh the UI.
        GetHandler().RegisterEvent(BattleEventType.BE_Caster_AfterStatusChange, this, handler);
    }

    protected override void OnTerminate()
    {
        base.OnTerminate();

        GetHandler().UnregisterEvent(BattleEventType.BE_Caster_AfterStatusChange, this);
    }

    private Response CheckFreeze(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        InvalidateUIStatus();

        return Response.R_OK;
    }

    public override float GetAttack()
    {
        float attack = base.GetAttack();

        if (GetTarget().CheckHasStatus(CasterStatus.CS_FREEZE))
        {
            attack += 100.0f;
        }

        return attack;
    }
}
