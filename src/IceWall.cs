/*
 * A block enchantment that listens to life changes registered against itself. When an activated
 * creature card deals attack damage to it, it attaches a one-turn SealEffect to that creature.
 * OnChangeCaster re-registers by calling EffectOffImpl and then EffectOnImpl. The AI estimate
 * gathers opposing ground creatures until their summed attack uses up the wall's max life, then
 * asks AI_Parameter for the SealEffect gain over that list.
 */
using System;
using System.Collections.Generic;

public class IceWall : Enchantment
{
    public IceWall()
    {
        _SetAbility(CardAbility.CA_Block);
    }

    // **AI
    public override int OnCastCalculate(
        ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter ai = AI_Parameter.GetInstance();
        List<BattleObject> opMinion = new List<BattleObject>();
        BattleHandler handler = GetHandler();
        Caster owner = GetCaster();
        // Attack budget: the wall's max life, reduced by each opposing creature that is counted.
        float remainAT = CalcMaxLife();
        foreach (Team team in handler.m_battle.m_teams)
        {
            if (team == owner.m_team)
            {
                continue;
            }
            foreach (Caster caster in team.m_casters)
            {
                foreach (Card card in caster.m_ground.m_cards)
                {
                    if (card.GetProperty().m_type == CardType.CT_Creature)
                    {
                        opMinion.Add(card);
                        // Example: max life 10 and creatures with attack 4 and 7 give 10 - 4 = 6,
                        // then 6 - 7 = -1, so both are listed before the break.
                        remainAT -= card.CalcAttack();
                        if (remainAT <= 0)
                        {
                            // The break ends only the current caster's card loop. Each later
                            // opposing caster still adds its first creature before breaking,
                            // because remainAT stays at or below zero.
                            break;
                        }
                    }
                }
            }
        }
        float gainVal = ai.GetEffectGainValue(typeof(SealEffect).Name, 1, opMinion);
        gainValue += gainVal;

        return (int)Response.R_OK;
    }

    protected override void EffectOnImpl()
    {
        GetHandler().RegisterEvent(BattleEventType.BE_OnLifeChange, this,
                                    new EventHandler(CheckOnAttack), this, null);
    }

    protected override void EffectOffImpl()
    {
        GetHandler().UnregisterEvent(BattleEventType.BE_OnLifeChange, this, null);
    }

    protected override void OnChangeCaster()
    {
        base.OnChangeCaster();

        EffectOffImpl();
        EffectOnImpl();
    }

    private Response CheckOnAttack(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        // A direct cast, so this handler expects every BE_OnLifeChange it receives to carry a
        // life-change description. m_modder is the source of the change.
        BattleEventDesc_LifeChange evd = (BattleEventDesc_LifeChange)eventDesc;
        Card atker = evd.m_modder as Card;

        if (Macro.IsNumericType(evd.m_type, NumericType.NT_Damage) &&
            Macro.IsAttackType(evd.m_type) &&
            atker != null &&
            atker.GetProperty().m_type == CardType.CT_Creature &&
            atker.GetActivated())
        {
            SealEffect se = new SealEffect(this);
            se.SetTarget(atker);
            // The seal lasts one turn. Each qualifying hit attaches a new SealEffect.
            se.SetTurnLimit(1);
        }

        return Response.R_OK;
    }
}
