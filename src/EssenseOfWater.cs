/*
 * EssenseOfWater is a sorcery whose cycling freezes a caster for 1 turn. The AI counts that
 * freeze, valued against its own caster, as a cost of cycling.
 */
using System.Collections.Generic;

public class EssenseOfWater: Sorcery
{
    public EssenseOfWater() : base()
    {

    }

    /// <summary>
    /// The freeze is valued for 1 turn on the card's own caster, matching CycleImpl.
    /// </summary>
    public override int OnCycleCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter param = AI_Parameter.GetInstance();

        List<BattleObject> targets = new List<BattleObject>();
        targets.Add(GetCaster());

        float impact = param.GetEffectGainValue(CasterStatus.CS_FREEZE.ToString(), 1, targets);

        otherCost += impact;

        return 0;
    }

    protected override void CycleImpl()
    {
        // The freeze goes to whatever caster TargetCaster returns for an effect. Nothing is frozen
        // when it returns null, but the base cycle still runs.
        Caster caster = GetCaster().TargetCaster(this, TargetType.TT_Effect) as Caster;
        if (caster != null)
        {
            caster.AddStatus(this, CasterStatus.CS_FREEZE, 1);
        }
        
        base.CycleImpl();
    }
}
