/*
 * Destroys up to three of the caster's Dark cards without Resilience from its ground, and costs
 * the caster 200 life for each of the three it could not destroy. It gives every living member of
 * the caster's team 150 mana per Water card and 150 action per Nature card on that ground. The AI
 * estimate walks the same ground. It counts those bonuses times the ally count as gain, the
 * sacrificed cards' basic cast spend as otherCost, and any remaining life loss as otherCost.
 */
using System.Collections.Generic;

public class Immolation : Sorcery
{
    public Immolation()
    {

    }

    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        Caster caster = GetCaster();
        AICasterWatcher watcher = caster.m_aiWatcher;
        AI_Parameter aiP = AI_Parameter.GetInstance();

        float manaCount = 0, actionCount = 0;
        // Budget for three sacrifices at 200 each; every Dark sacrifice lowers it, so at most
        // three are counted.
        float destroyLife = 600f;
        float sacrificeValue = 0;

        CardElement element = CardElement.CE_None;
        foreach(Card card in caster.m_ground.m_cards)
        {
            element = card.CalcElement();
            if(destroyLife > 0 && (element & CardElement.CE_Dark) != 0 && (card.CalcAbility() & CardAbility.CA_Resilience) == 0)
            {
                destroyLife -= 200;
                sacrificeValue += aiP.GetBasicCastSpend(card.GetProperty());
            }

            if((element & CardElement.CE_Water) != 0)
            {
                manaCount += 150;
            }

            if((element & CardElement.CE_Nature) != 0)
            {
                actionCount += 150;
            }
        }

        if(manaCount > 0 || actionCount > 0)
        {
            manaCount *= watcher.m_currentAllyAmount;
            actionCount *= watcher.m_currentAllyAmount;

            gainValue += manaCount + actionCount;
        }

        otherCost += sacrificeValue;

        // Three sacrifices cover the whole life cost, so no life check is needed.
        if(destroyLife <= 0)
        {
            return Macro.OK_RESULT;
        }
            
        float lifeCost = aiP.ManaLifeTransfer(aiP.GetLifeInfluence(destroyLife), watcher.m_manaLifeTransferRate);
        otherCost += lifeCost;

        // Example: one Dark card leaves destroyLife at 400, which is costed and checked with
        // CheckAllowLoseLife.
        return watcher.CheckAllowLoseLife(destroyLife) ? Macro.OK_RESULT : aiP.SPELL_LIFEDANGER_PRIORITY;
    }

    protected override void CastImpl()
    {
        Caster caster = GetCaster();
        Team team = caster.m_team;
        float manaCount = 0, actionCount = 0;
        BattleHandler handler = GetHandler();
        CardElement element = CardElement.CE_None;
        List<Card> destroyList = new List<Card>();

        foreach(Card card in caster.m_ground.m_cards)
        {
            element = card.CalcElement();
            if((element & CardElement.CE_Water) != 0)
            {
                manaCount += 1.0f;
            }

            if ((element & CardElement.CE_Nature) != 0)
            {
                actionCount += 1.0f;
            }

            // The loop keeps going after the third Dark card, so the Water and Nature bonuses
            // still include every card.
            if(destroyList.Count < 3 && (element & CardElement.CE_Dark) != 0 && (card.CalcAbility() & CardAbility.CA_Resilience) == 0)
            {
                destroyList.Add(card);
            }
        }

        // Bonuses are counted before destruction, so a destroyed card that is also Water or Nature
        // still contributes.
        manaCount *= 150f;
        actionCount *= 150f;

        if(manaCount > 0 || actionCount > 0)
        {
            foreach (Team target in handler.m_battle.m_teams)
            {
                if (target == team)
                {
                    foreach (Caster sTarget in target.m_casters)
                    {
                        if(!sTarget.m_dead)
                        {
                            if (manaCount > 0)
                            {
                                sTarget.GainManaBy(this, manaCount);
                            }

                            if (actionCount > 0)
                            {
                                sTarget.GainActionBy(this, actionCount);
                            }
                        } 
                    }
                }
            }
        }

        // Example: two Dark cards destroyed leave lostCount at 1, so the caster loses 200 life.
        int lostCount = 3 - destroyList.Count;
        foreach(Card card in destroyList)
        {
            card.DestroyDirectly(this);
        }

        if(lostCount > 0)
        {
            caster.LoseLifeBy(this, lostCount * 200);
        }

        base.CastImpl();
    }
}
