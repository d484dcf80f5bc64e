/*
 * Blizzard is a sorcery that hits every living caster on the board, freezes each one for 3 turns
 * and seals all of their ground cards for 3 turns. OnCastCalculate scores the cast for the AI.
 * Freezes and seals that land on enemies count as gain, and those that land on allies count as
 * cost. GetAttackTarget feeds the attack with every living member of the target's team. CastImpl
 * runs the attack first and then applies the freezes and seals.
 */
using System.Collections.Generic;

public class Blizzard: Sorcery
{
    public Blizzard() : base()
    {
    }

    /// <summary>
    /// The AI score is built from three parts: freeze value for enemies, sealing value for enemy
    /// ground cards, and the attack's life damage converted to mana. The freeze and seal values for
    /// allies are added to otherCost. Dead casters add nothing.
    /// </summary>
    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        BattleHandler handler = GetHandler();
        AI_Parameter param = AI_Parameter.GetInstance();
        Caster caster = GetCaster();

        List<BattleObject> enemyToFreeze = new List<BattleObject>();
        List<BattleObject> allyToFreeze = new List<BattleObject>();
        List<BattleObject> enemyGroundCards = new List<BattleObject>();
        List<BattleObject> allyGroundCards = new List<BattleObject>();

        float enemyDamage = 0.0f;
        float freezeTurns = 0.0f;

        float impact = 0.0f;
        float sealImpact = 0.0f;
        float gain = 0.0f;
        float spend = 0.0f;
        foreach (Team team in handler.m_battle.m_teams)
        {
            foreach (Caster member in team.m_casters)
            {
                if (member.m_dead)
                {
                    continue;
                }

                // The freeze is scored for each caster over the turns they are expected to stay
                // around, capped at 3 to match the real freeze. An estimate of 5 scores 3 turns,
                // and an estimate of 2 scores 2 turns.
                freezeTurns = System.Math.Min(3, member.m_aiWatcher.m_assumeEndSelfRound);

                if (team != caster.m_team)
                {
                    enemyDamage += 1.0f;
                    enemyToFreeze.Add(member);
                    // The list is cleared after each call, so each freeze is valued for a single
                    // caster.
                    impact += param.GetEffectGainValue(CasterStatus.CS_FREEZE.ToString(), freezeTurns, enemyToFreeze, 0);
                    enemyToFreeze.Clear();
                }
                else
                {
                    allyToFreeze.Add(member);
                    spend += param.GetEffectGainValue(CasterStatus.CS_FREEZE.ToString(), freezeTurns, allyToFreeze, 0);
                    allyToFreeze.Clear();
                }

                foreach (Card card in member.m_ground.m_cards)
                {
                    if (team != caster.m_team)
                    {
                        enemyGroundCards.Add(card);
                    }
                    else
                    {
                        allyGroundCards.Add(card);
                    }
                }
            }
        }

        // enemyDamage first counts the living enemies. With 2 enemies and an attack of 50, the
        // damage fed to GetLifeInfluence is 100.
        enemyDamage *= CalcAttack();
        enemyDamage = param.GetLifeInfluence(enemyDamage);
        gain = param.ManaLifeTransfer(enemyDamage, caster.m_aiWatcher.m_manaLifeTransferRate);

        // One seal over every gathered ground card, lasting 3 turns as in CastImpl.
        sealImpact = param.GetEffectGainValue(typeof(SealEffect).Name, 3.0f, enemyGroundCards);
        float sealSpend = param.GetEffectGainValue(typeof(SealEffect).Name, 3.0f, allyGroundCards);

        gainValue += impact + sealImpact + gain;
        otherCost += spend + sealSpend;

        return 0;
    }

    public override List<BattleObject> GetAttackTarget()
    {
        List<BattleObject> targets = new List<BattleObject>();

        Caster caster = GetTarget();
        Team team = caster.m_team;
        foreach (Caster member in team.m_casters)
        {
            if (!member.m_dead)
            {
                targets.Add(member);
            }
        }
        return targets;
    }

    protected override void CastImpl()
    {
        base.CastImpl();

        List<BattleObject> casters = new List<BattleObject>();

        // This runs after base.CastImpl, so casters killed by the attack are already marked dead
        // and get neither the freeze nor the seal.
        foreach (Caster caster in Macro.TraverseCaster(GetHandler(), GetCaster()))
        {
            if (!caster.m_dead)
            {
                casters.Add(caster);
            }
        }

        // A single SealEffect collects every sealed card, and its 3-turn limit is set once all
        // targets have been added.
        SealEffect effect = new SealEffect(this);

        List<Card> groundCards = new List<Card>();

        foreach (Caster caster in casters)
        {
            caster.AddStatus(this, CasterStatus.CS_FREEZE, 3);

            groundCards.AddRange(caster.m_ground.m_cards);
            foreach (Card card in groundCards)
            {
                effect.SetTarget(card);
            }
            // The buffer is cleared so that the next caster's loop only targets that caster's own
            // cards.
            groundCards.Clear();
        }

        effect.SetTurnLimit(3);
    }
}
