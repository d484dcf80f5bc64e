/*
 * Quicksand is a trap that fires whenever a card arrives on its target's ground from another place
 * that is not the parallel place. It destroys every non-resilient card there and summons one card
 * 68 per destroyed card for the target. The AI counts the destroyed cards' spend as gain and the
 * summoned replacements as cost.
 */
using System.Collections.Generic;

public class Quicksand: Trap
{
    public Quicksand() : base()
    {
    }

    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter param = AI_Parameter.GetInstance();

        Caster target = GetTarget();

        // transfer the card arising from trap
        float impact = 0.0f;
        // The cost is the cast spend of card 68, the card summoned in TriggerImpl.
        float spend = param.GetBasicCastSpend(DB_Card.GetPropertyFieldByID(68));
        float count = 0.0f;

        // count benifit of destory card
        foreach (Card card in target.m_ground.m_cards)
        {
            if ((card.CalcAbility() & CardAbility.CA_Resilience) == 0)
            {
                ++count;
                impact += param.GetBasicCastSpend(card.GetProperty());
            }
        }
        // With 3 non-resilient cards, the cost is 3 times the spend of card 68.
        spend *= count;

        gainValue += impact;
        otherCost += spend;

        return 0;
    }

    /// <summary>
    /// The trigger chance is always 1.
    /// </summary>
    public override float GetCastTriggerOpportunity()
    {
        // must be trigger
        return 1.0f;
    }

    protected override void RegisterCondition()
    {
        EventHandler handler = new EventHandler(CheckGround);

        GetHandler().RegisterEvent(BattleEventType.BE_AfterChangePlace, this, handler);
    }

    protected override void UnregisterCondition()
    {
        GetHandler().UnregisterEvent(BattleEventType.BE_AfterChangePlace, this);
    }

    protected override void TriggerImpl(BattleObject invoker, BattleEventDesc desc)
    {
        base.TriggerImpl(invoker, desc);

        Caster target = GetTarget();

        // destory all cards without resilience
        List<Card> cards = new List<Card>(target.m_ground.m_cards);
        int destroyedCount = 0;
        foreach (Card card in cards)
        {
            if ((card.CalcAbility() & CardAbility.CA_Resilience) == 0)
            {
                card.DestroyDirectly(this);
                ++destroyedCount;
            }
        }

        // summon permanent
        for (int i = 0; i < destroyedCount; ++i)
        {
            // One card 68 is summoned for each card destroyed. No cards are summoned when every
            // card is resilient.
            GetHandler().SummonPermanent(target, 68, this);
        }

    }

    private Response CheckGround(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        BattleEventDesc_PlaceChange desc = eventDesc as BattleEventDesc_PlaceChange;
        // The trap fires only when a card arrives on the target's own ground and its original
        // place is neither the parallel place nor the ground itself.
        if (desc != null && desc.m_finalPlace == GetTarget().m_ground
            && desc.m_origPlace.m_placeID != BattlePlace.BP_Parallel
            && desc.m_origPlace != desc.m_finalPlace)
        {
            TriggerTrap(invoker, eventDesc);
        }

        return Response.R_OK;
    }
}
