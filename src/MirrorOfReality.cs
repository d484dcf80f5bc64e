/*
 * An eternal enchantment. After each cast by its caster of a card whose property is attackable, it
 * raises the max life of the first creature on the caster's ground by half that card's attack and
 * heals the creature by the same amount. The handler is registered for BE_AfterCast against the
 * caster and re-registered when the caster changes. The AI estimate weights average attack, casts
 * per round and remaining rounds by how relevant creatures are to the caster.
 */
using System;

public class MirrorOfReality : Enchantment
{
    public MirrorOfReality()
    {
        _SetAbility(CardAbility.CA_Eternal);
    }

    // **AI
    public override int OnCastCalculate(
        ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter ai = AI_Parameter.GetInstance();
        Caster owner = GetCaster();
        AICasterWatcher watcher = owner.m_aiWatcher;
        float creatureRelevance = 0f;
        foreach (Card card in owner.m_ground.m_cards)
        {
            if (card.GetProperty().m_type == CardType.CT_Creature)
            {
                creatureRelevance = 1f;
                break;
            }
        }
        // Relevance is 1 when a creature is already on the ground. Otherwise it is the creature
        // share of the deck, for example 5 of 20 cards gives 0.25.
        if (creatureRelevance < 0.5f)
        {
            creatureRelevance = watcher.GetTypeAmount(CardType.CT_Creature) / watcher.m_totalCardAmount;
        }
        // Example: average attack 40, 2 casts per round and 3 terminal rounds give 40 * 0.5 * 2 *
        // 3 = 120 before relevance and life influence.
        float useGainMod = watcher.m_total_averageAttack * 0.5f * watcher.m_castTimesPR * watcher.m_currentTerminalRound;
        float gainMod = ai.GetLifeInfluence(useGainMod * creatureRelevance, false);
        gainValue += gainMod;

        return (int)Response.R_OK;
    }

    protected override void EffectOnImpl()
    {
        EventHandler evh = new EventHandler(OnCast);
        GetHandler().RegisterEvent(BattleEventType.BE_AfterCast, this, evh, GetCaster(), null);
    }

    protected override void EffectOffImpl()
    {
        GetHandler().UnregisterEvent(BattleEventType.BE_AfterCast, this, null);
    }

    protected override void OnChangeCaster()
    {
        EffectOffImpl();
        EffectOnImpl();
    }

    /// <summary>
    /// Returns the first CT_Creature card on the caster's ground, or null when there is none.
    /// </summary>
    private Card GetFirstCreature()
    {
        Caster owner = GetCaster();
        foreach (Card card in owner.m_ground.m_cards)
        {
            if (card.GetProperty().m_type == CardType.CT_Creature)
            {
                return card;
            }
        }
        return null;
    }

    private Response OnCast(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        // The as-cast makes events without a card-using description pass through unchanged.
        BattleEventDesc_CardUsing UsingDesc = eventDesc as BattleEventDesc_CardUsing;
        if (UsingDesc != null && UsingDesc.m_usedCard != null &&
            UsingDesc.m_usedCard.GetProperty().m_attackable)
        {
            Card creature = GetFirstCreature();
            if (creature != null)
            {
                // Example: a used card with attack 30 adds 15 max life to the creature and then
                // heals it by 15.
                float addValue = UsingDesc.m_usedCard.CalcAttack() * 0.5f;
                Modifier_Add mod = new Modifier_Add(ModifierType.MT_Card_CalcMaxLife, null, addValue);
                mod.SetTarget(creature);
                HealLifeTo(creature, addValue);
            }
        }
        return Response.R_OK;
    }
}
