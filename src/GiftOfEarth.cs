/*
 * While in effect, this enchantment reacts to the beginning of each turn of any caster on its
 * owner's team. It moves the first earth-element card from that caster's pile to the library,
 * grants the caster 50 mana, and shuffles the library. The handler is registered with no caster
 * filter, so CheckTurnsBegin does its own filtering by team. The AI estimate counts earth cards in
 * each living teammate's pile. It caps that count by the expected remaining rounds and by the life
 * cycle, then values each counted card at 50.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class GiftOfEarth : Enchantment
{
    public GiftOfEarth()
    {
    }

    // **AI
    public override int OnCastCalculate(
        ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        Caster owner = GetCaster();
        AI_Parameter ai = AI_Parameter.GetInstance();
        float lifeCycle = ai.GetLifeCycle(this, 3);
        float gainMod = 0f;
        float earthCount = 0f;
        float earthByRound = 0f;
        foreach (Caster caster in owner.m_team.m_casters)
        {
            if (!caster.m_dead)
            {
                foreach (Card card in caster.m_pile.m_cards)
                {
                    if ((card.CalcElement() & CardElement.CE_Earth) != 0)
                    {
                        ++earthCount;
                    }
                }

                // The cap takes the smallest of the remaining self rounds, the life cycle and the
                // earth cards in this pile. Example: 5 rounds, lifeCycle 3 and 2 earth cards give
                // min = 2, worth 100.
                earthByRound = Math.Min(caster.m_aiWatcher.m_assumeEndSelfRound, lifeCycle);
                earthByRound = Math.Min(earthByRound, earthCount);
                if (caster.m_team == owner.m_team)
                {
                    gainMod += earthByRound * 50f;
                }
                // Reset so that each caster is capped on its own pile count, not on a running
                // total.
                earthCount = 0f;
            }
        }

        gainValue += gainMod;

        return (int)Response.R_OK;
    }

    protected override void EffectOnImpl()
    {
        EventHandler evh = new EventHandler(CheckTurnsBegin);
        GetHandler().RegisterEvent(BattleEventType.BE_OnBeginTurn, this, evh, null, null);
    }

    protected override void EffectOffImpl()
    {
        GetHandler().UnregisterEvent(BattleEventType.BE_OnBeginTurn, this, null);
    }

    private Response CheckTurnsBegin(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        Caster caster = invoker as Caster;
        // Turns of opposing casters, and invokers that are not casters, are ignored.
        if (caster != null && caster.m_team == GetCaster().m_team)
        {
            List<Card> pileCard = new List<Card>();
            // The loop runs over a copy, so caster.m_pile can change when the card is placed in
            // the library.
            pileCard.AddRange(caster.m_pile.m_cards);
            bool isFound = false;
            foreach (Card card in pileCard)
            {
                if ((card.CalcElement() & CardElement.CE_Earth) != CardElement.CE_None)
                {
                    card.PlaceLibrary();
                    caster.GainManaBy(this, 50f);
                    isFound = true;
                    // Only one earth card moves per turn, and only one 50-mana grant is made.
                    break;
                }
            }
            // The library is shuffled only when a card was actually placed into it.
            if (isFound)
            {
                caster.m_library.Shuffle();
            }
        }

        return Response.R_OK;
    }
}
