/*
 * Freeze is a sorcery that freezes its effect target for 2 turns and then attacks. The AI counts
 * the freeze value as gain.
 */
using System.Collections.Generic;

public class Freeze: Sorcery
{
    public Freeze() : base()
    {

    }

    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        List<BattleObject> targets = new List<BattleObject>();

        targets.Add(GetTarget());

        // The 2 turns here must match the duration applied in CastImpl.
        float impact = AI_Parameter.GetInstance().GetEffectGainValue(CasterStatus.CS_FREEZE.ToString(), 2, targets);

        gainValue += impact;

        return 0;
    }

    protected override void CastImpl()
    {
        // Effect targeting can yield a non-Caster or null. In that case no freeze is applied, but
        // the attack still runs.
        Caster caster = GetTarget(TargetType.TT_Effect) as Caster;
        if (caster != null)
        {
            caster.AddStatus(this, CasterStatus.CS_FREEZE, 2);
        }

        base.CastImpl();
    }
}
