/*
 * MemoryLost is a trap that fires when an enemy caster takes more than 100 damage in one life
 * change. The damaged caster's hand is revealed and sent to the pile, the hand is refilled, and up
 * to 3 random non-resilient ground cards are destroyed. The AI scores the cast from the first 3
 * vulnerable ground cards. It rates the trigger as certain when its own side holds a card that can
 * hit for more than 100.
 */
using System.Collections.Generic;

public class MemoryLost: Trap
{
    public MemoryLost() : base()
    {
    }

    /// <summary>
    /// The gain is the cast spend of the first 3 non-resilient cards on the target's ground, the
    /// same count that TriggerImpl destroys. The return value is 0 while the target's library is
    /// below the dangerous amount, and CAST_TOWIN_PRIORITY otherwise.
    /// </summary>
    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter param = AI_Parameter.GetInstance();

        Caster target = GetTarget();

        int maxCards = 3;
        int count = 0;
        float value = 0.0f;
        foreach (Card card in target.m_ground.m_cards)
        {
            if ((card.CalcAbility() & CardAbility.CA_Resilience) == 0)
            {
                ++count;
                value += param.GetBasicCastSpend(card.GetProperty());

                if (count == maxCards)
                {
                    break;
                }
            }
        }

        gainValue += value;

        return target.m_library.m_cards.Count < param.DANGEROUS_LIBRARY_AMOUNT ? 0 : param.CAST_TOWIN_PRIORITY;
    }

    /// <summary>
    /// Only attack values above 100 count, because that is the damage threshold in OnLifeChanged.
    /// Cards on the ground are checked before cards in hand.
    /// </summary>
    public override float GetCastTriggerOpportunity()
    {
        AI_Parameter param = AI_Parameter.GetInstance();

        Caster caster = GetCaster();
        Caster target = GetTarget();

        bool hasStrongAttacker = false;

        foreach (Card card in caster.m_ground.m_cards)
        {
            if (card.CalcAttack() > 100.0f)
            {
                hasStrongAttacker = true;
                break;
            }
        }

        if (!hasStrongAttacker)
        {
            foreach (Card card in caster.m_hand.m_cards)
            {
                if (card.CalcAttack() > 100.0f)
                {
                    hasStrongAttacker = true;
                    break;
                }
            }
        }

        return hasStrongAttacker ? 1.0f : param.TRIGGER_CONDITIONS_CHANCE;
    }

    protected override void RegisterCondition()
    {
        EventHandler handler = new EventHandler(OnLifeChanged);
        GetHandler().RegisterEvent(BattleEventType.BE_PostLifeChange, this, handler);
    }

    protected override void UnregisterCondition()
    {
        GetHandler().UnregisterEvent(BattleEventType.BE_PostLifeChange, this);
    }

    protected override void TriggerImpl(BattleObject invoker, BattleEventDesc desc)
    {
        base.TriggerImpl(invoker, desc);

        // The invoker is the damaged caster passed by OnLifeChanged, not GetTarget.
        Caster target = invoker as Caster;
        if (target != null)
        {
            // The hand is copied because moving cards to the pile changes the hand while the cards
            // are being visited.
            List<Card> cards = new List<Card>(target.m_hand.m_cards);
            target.ViewCards(cards);
            foreach (Card card in cards)
            {
                // Only cards still in the hand are moved, so a card that has already left the hand
                // is not moved again.
                if (card.GetPlace().m_placeID == BattlePlace.BP_Hand)
                {
                    card.PlacePile();
                }
            }
            target.FillHand();


            List<Card> candidates = new List<Card>();
            foreach (Card card in target.m_ground.m_cards)
            {
                if ((card.CalcAbility() & CardAbility.CA_Resilience) == 0)
                {
                    candidates.Add(card);
                }
            }

            System.Random rng = GetHandler().m_battleController.GetRNG();
            candidates.Shuffle(rng);

            // Up to 3 shuffled candidates are destroyed. With 5 candidates, 3 are destroyed. With
            // 2 candidates, both are destroyed.
            int destroyCount = 3;
            destroyCount = Utils.Min(candidates.Count, destroyCount);
            for (int i = 0; i < destroyCount; ++i)
            {
                candidates[i].DestroyDirectly(this);
            }
        }
    }

    private Response OnLifeChanged(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        Caster target = invoker as Caster;
        if (target != null)
        {
            // Teams are compared by ID, so life changes on the trap owner's own team are ignored.
            if (target.m_team.m_teamID != GetCaster().m_team.m_teamID)
            {
                BattleEventDesc_LifeChange desc = eventDesc as BattleEventDesc_LifeChange;
                // Negative amounts are losses. A change of -150 flagged as damage triggers the
                // trap, but a change of -100 does not.
                if (desc != null && (desc.m_type & NumericType.NT_Damage) != 0
                    && desc.m_currAmount < -100.0f)
                {
                    TriggerTrap(target, eventDesc);
                }

            }

        }
        return Response.R_OK;
    }
}
