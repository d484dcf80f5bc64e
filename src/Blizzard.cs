using System.Collections.Generic;

public class Blizzard: Sorcery
{
    public Blizzard() : base()
    {
    }

    /// <summary>
    /// AI estimate: freezing each living enemy caster for min(3, its assumed remaining own rounds)
    /// counts as gain, freezing each living ally counts as cost.
    /// </summary>
    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        BattleHandler handler = GetHandler();
        AI_Parameter param = AI_Parameter.GetInstance();
        Caster caster = GetCaster();

        List<BattleObject> cengine = new List<BattleObject>();
        List<BattleObject> cengine2 = new List<BattleObject>();
        List<BattleObject> celement = new List<BattleObject>();
        List<BattleObject> celement2 = new List<BattleObject>();

        float ctotal = 0.0f;
        float ctotalr = 0.0f;

        float impact = 0.0f;
        float impact2 = 0.0f;
        float gain = 0.0f;
        float spend = 0.0f;
        foreach (Team team in handler.m_battle.m_teams)
        {
            foreach (Caster caster2 in team.m_casters)
            {
                if (caster2.m_dead)
                {
                    continue;
                }

                // Caps the freeze horizon at the three turns the cast applies, so a caster
                // expected to last one more round is valued for one.
                ctotalr = System.Math.Min(3, caster2.m_aiWatcher.m_assumeEndSelfRound);

                if (team != caster.m_team)
                {
                    // Each living enemy caster is also hit by this card's attack, so the count is
                    // multiplied by attack below and converted from life to mana.
                    ctotal += 1.0f;
                    cengine.Add(caster2);
                    impact += param.GetEffectGainValue(CasterStatus.CS_FREEZE.ToString(), ctotalr, cengine, 0);
                    cengine.Clear();
                }
                else
                {
                    cengine2.Add(caster2);
                    spend += param.GetEffectGainValue(CasterStatus.CS_FREEZE.ToString(), ctotalr, cengine2, 0);
                    cengine2.Clear();
                }

                // Ground cards of enemies and allies are sealed for three turns; enemy seals count
                // as gain, ally seals as cost.
                foreach (Card card in caster2.m_ground.m_cards)
                {
                    if (team != caster.m_team)
                    {
                        celement.Add(card);
                    }
                    else
                    {
                        celement2.Add(card);
                    }
                }
            }
        }

        ctotal *= CalcAttack();
        ctotal = param.GetLifeInfluence(ctotal);
        gain = param.ManaLifeTransfer(ctotal, caster.m_aiWatcher.m_manaLifeTransferRate);

        impact2 = param.GetEffectGainValue(typeof(SealEffect).Name, 3.0f, celement);
        float spend2 = param.GetEffectGainValue(typeof(SealEffect).Name, 3.0f, celement2);

        gainValue += impact + impact2 + gain;
        otherCost += spend + spend2;

        return 0;
    }

    /// <summary>
    /// Attack hits every living caster on the target's team.
    /// </summary>
    public override List<BattleObject> GetAttackTarget()
    {
        List<BattleObject> targets = new List<BattleObject>();

        Caster caster = GetTarget();
        Team team = caster.m_team;
        foreach (Caster caster2 in team.m_casters)
        {
            if (!caster2.m_dead)
            {
                targets.Add(caster2);
            }
        }
        return targets;
    }

    protected override void CastImpl()
    {
        // Attack resolves before the freeze and seal are applied.
        base.CastImpl();

        List<BattleObject> casters = new List<BattleObject>();

        foreach (Caster caster in Macro.TraverseCaster(GetHandler(), GetCaster()))
        {
            if (!caster.m_dead)
            {
                casters.Add(caster);
            }
        }

        // One SealEffect covers every ground card of every living caster reached by the traversal,
        // allies included.
        SealEffect effect = new SealEffect(this);

        List<Card> temp = new List<Card>();

        foreach (Caster caster in casters)
        {
            // Freezes each living caster for three turns.
            caster.AddStatus(this, CasterStatus.CS_FREEZE, 3);

            temp.AddRange(caster.m_ground.m_cards);
            foreach (Card card in temp)
            {
                effect.SetTarget(card);
            }
            temp.Clear();
        }

        // Turn limit is set only after all targets are added.
        effect.SetTurnLimit(3);
    }
}
