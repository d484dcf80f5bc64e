using System.Collections.Generic;

/// <summary>
/// An ability that works while its permanent is on the ground (DB_Explanation: Absorb, Block,
/// Regenerate). It works from the moment the card on the ground has the ability until the card
/// leaves the ground, is sealed or loses the ability; the card raises BE_Passive_OnActivated and
/// BE_Passive_OnDeactivated with a new passive object each time.
/// </summary>
public abstract class CardPassive : BattleObject
{
    private static readonly CardAbility[] s_abilities = { CardAbility.CA_Absorb, CardAbility.CA_Block, CardAbility.CA_Regenerate };

    public Card m_card;
    public CardAbility m_ability;

    protected CardPassive(Card card, CardAbility ability)
    {
        m_card = card;
        m_ability = ability;
    }

    public override BattleHandler GetHandler()
    {
        return m_card.GetHandler();
    }

    public override Caster GetCaster()
    {
        return m_card.GetCaster();
    }

    private static CardPassive Create(Card card, CardAbility ability)
    {
        switch (ability)
        {
            case CardAbility.CA_Absorb: return new Absorb(card);
            case CardAbility.CA_Block: return new Block(card);
            default: return new Regenerate(card);
        }
    }

    /// <summary>
    /// Starts the passives of the working abilities that have none yet and stops those of the
    /// abilities no longer working, with their events.
    /// </summary>
    public static void Update(Card card, CardAbility working, Dictionary<CardAbility, CardPassive> passives)
    {
        BattleHandler handler = card.GetHandler();
        if (handler == null)
        {
            return;
        }
        foreach (CardAbility ability in s_abilities)
        {
            CardPassive passive;
            bool had = passives.TryGetValue(ability, out passive);
            if ((working & ability) != 0 && !had)
            {
                passive = Create(card, ability);
                passives.Add(ability, passive);
                handler.TriggerEvent(BattleEventType.BE_Passive_OnActivated, card, new BattleEventDesc_CardPassive(ability, passive));
            }
            else if ((working & ability) == 0 && had)
            {
                passives.Remove(ability);
                handler.TriggerEvent(BattleEventType.BE_Passive_OnDeactivated, card, new BattleEventDesc_CardPassive(ability, passive));
            }
        }
    }
}
