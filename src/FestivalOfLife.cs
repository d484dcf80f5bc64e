/*
 * A ritual that gains progress when its target casts a Water card (75) or its caster casts a
 * Nature, Fire or Dark card (50). On trigger it calls PlaceLibraryRandomly on every creature card
 * in the caster's pile and grants 20 action per card. While its condition is registered, it puts
 * two gain modifiers on the caster's hand: a flat 20 for creature cards and a progress bonus for
 * Nature, Fire or Dark cards. CalcCondition stores 20 times the pile's creature count in
 * m_currentGain, which the cast estimate and the progress bonus both read. OnChangeCaster moves
 * both modifiers to the new caster's hand.
 */
using System.Collections.Generic;

public class FestivalOfLife : Ritual
{
    /// <summary>
    /// Last computed creature-based gain, 20 per creature in the pile, refreshed only by
    /// CalcCondition.
    /// </summary>
    private float m_currentGain;
    private Modifier_Add m_modGainValue;
    private Modifier_Add m_modGainValueProgress;

    public FestivalOfLife()
    {

    }

    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        CalcCondition();
        
        if(m_currentGain > 0)
        {
            gainValue += m_currentGain;
        }

        return Macro.OK_RESULT;
    }

    public override float GetCastTriggerOpportunity()
    {
        AI_Parameter aiP = AI_Parameter.GetInstance();
        AICasterWatcher watcher = GetCaster().m_aiWatcher;

        float triggerRate = aiP.TRIGGER_CONDITIONS_CHANCE;
        float elementCount = watcher.GetElementsAmount(CardElement.CE_Nature | CardElement.CE_Fire | CardElement.CE_Dark);

        //sp calculation.
        float sp = 75*watcher.GetTargetCastTimesPerRound()*triggerRate + 50*watcher.m_castTimesPR * (elementCount / watcher.m_totalCardAmount);
        // Rounds still needed are remaining progress over progress per round. Example: a target
        // casting 2 per round at trigger rate 0.5 gives 75, and 3 casts per round with 10 matching
        // cards out of 30 gives 50, so sp is 125 and goal 500 at progress 250 needs 2 rounds. A
        // non-positive sp is passed through as is.
        float expectRound = sp > 0 ? (GetProperty().m_goal - m_progress) / sp : sp;
        return aiP.GetRitualRoundOpportunity(watcher.m_currentTerminalRound, expectRound);
    }

    private void CalcCondition()
    {
        Caster caster = GetCaster();

        float creatureCount = 0;
        foreach (Card card in caster.m_pile.m_cards)
        {
            if (card.GetProperty().m_type == CardType.CT_Creature)
            {
                creatureCount += 1.0f;
            }
        }

        m_currentGain = 20f * creatureCount;
    }

    protected override void RegisterCondition()
    {
        EventHandler OnPlay = new EventHandler(CheckSpellType);
        GetHandler().RegisterEvent(BattleEventType.BE_AfterCast, this, OnPlay);


        m_modGainValue = new Modifier_Add(ModifierType.MT_Card_CalcCastGainValue, this, 20);
        m_modGainValue.m_checkDelegate = CheckCreature;
        m_modGainValue.SetTarget(GetCaster().m_hand);

        // Uses m_currentGain as last computed, which stays 0 until an estimate or caster change
        // has run CalcCondition, so this bonus can start at 0.
        float addValue = 50f / GetProperty().m_goal * m_currentGain;
        m_modGainValueProgress = new Modifier_Add(ModifierType.MT_Card_CalcCastGainValue, this, addValue);
        m_modGainValueProgress.m_checkDelegate = CheckElements;
        m_modGainValueProgress.SetTarget(GetCaster().m_hand);
    }

    protected override void UnregisterCondition()
    {
        GetHandler().UnregisterEvent(BattleEventType.BE_AfterCast, this);

        var caster = GetCaster();

        // Both modifiers are created together in RegisterCondition, so one null check covers the
        // pair.
        if (m_modGainValue != null)
        {
            m_modGainValue.DetachFromTarget(caster.m_hand);
            m_modGainValue.m_checkDelegate = null;
            m_modGainValue = null;

            m_modGainValueProgress.DetachFromTarget(caster.m_hand);
            m_modGainValueProgress.m_checkDelegate = null;
            m_modGainValueProgress = null;
        }
    }

    protected override void OnChangeCaster()
    {
        base.OnChangeCaster();

        var caster = GetCaster();

        //caster
        m_modGainValue.Dispose();
        m_modGainValue.SetTarget(caster.m_hand);

        CalcCondition();
        // Example: goal 500 and four creatures in the pile (gain 80) give a bonus of 50 / 500 * 80
        // = 8 per matching card.
        float addValue = 50f / GetProperty().m_goal * m_currentGain;
        m_modGainValueProgress.AddNumber = addValue;
        m_modGainValueProgress.Dispose();
        m_modGainValueProgress.SetTarget(caster.m_hand);
    }

    private bool CheckCreature(BattleObject bo, ModifierType type)
    {
        Card card = bo as Card;
        return card.GetProperty().m_type == CardType.CT_Creature ? true : false;
    }

    private bool CheckElements(BattleObject bo, ModifierType type)
    {
        Card card = bo as Card;
        return (card.CalcElement() & (CardElement.CE_Nature | CardElement.CE_Fire | CardElement.CE_Dark)) != 0 ? true : false;
    }

    Response CheckSpellType(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        BattleEventDesc_CardUsing desc = eventDesc as BattleEventDesc_CardUsing;
        Card card = desc != null ? desc.m_usedCard : null;

        Caster caster = invoker as Caster;

        if (card != null && caster != null)
        {
            // The target check comes first, so a card adds progress only once even when both
            // branches could match.
            if (caster == GetTarget() && (card.CalcElement() & CardElement.CE_Water) != 0)
            {
                ModProgress(75, this);
            }
            else if (caster == GetCaster() && (card.CalcElement() & (CardElement.CE_Nature | CardElement.CE_Fire | CardElement.CE_Dark)) != 0)
            {
                ModProgress(50, this);
            }
        }

        return Response.R_OK;
    }

    protected override void TriggerImpl() 
    {
        base.TriggerImpl();

        float gain = 0;
        Caster caster = GetCaster();


        // Iterates a copy of the pile so the loop is not disturbed if PlaceLibraryRandomly changes
        // m_pile.m_cards.
        List<Card> cards = new List<Card>();
        cards.AddRange(caster.m_pile.m_cards);
        foreach(Card card in cards)
        {
            if(card.GetProperty().m_type == CardType.CT_Creature)
            {
                card.PlaceLibraryRandomly();
                ++gain;
            }
        }

        if(gain > 0)
        {
            gain *= 20;
            caster.GainActionBy(this, gain);
        }

    }
}
