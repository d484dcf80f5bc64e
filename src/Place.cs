using System.Collections.Generic;

/// <summary>
/// One zone of a caster (library, hand, ground, pile, nether, parallel) and the cards in it, first
/// to last. The head of the library is drawn first; the last card of the ground is the newest.
/// </summary>
public class Place : BattleObject
{
    public LinkedList<Card> m_cards = new LinkedList<Card>();
    public BattlePlace m_placeID;

    public Place(Caster caster, BattlePlace placeID)
    {
        m_parent = caster;
        m_placeID = placeID;
    }

    /// <summary>
    /// Reorders the cards with the battle's RNG.
    /// </summary>
    public void Shuffle()
    {
        List<Card> cards = new List<Card>(m_cards);
        cards.Shuffle(GetHandler().m_battleController.GetRNG());
        m_cards.Clear();
        foreach (Card card in cards)
        {
            m_cards.AddLast(card);
        }
    }

    public override IEnumerable<BattleObject> GetChildren()
    {
        foreach (Card card in m_cards)
        {
            yield return card;
        }
    }
}
