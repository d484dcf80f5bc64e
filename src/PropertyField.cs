/// <summary>
/// One card's row of the card table: what the card is and its numbers. m_className names the card
/// class the battle creates for it.
/// </summary>
public class PropertyField
{
    public int m_id;
    public string m_name = "";
    public string m_className = "";
    public CardType m_type;
    public CardRarity m_rarity;
    public CardElement m_element;
    public CardAbility m_ability;
    public int m_raceID;
    // mana cost of a cast
    public float m_cost;
    public float m_attack;
    // mana returned by a cycle
    public float m_value;
    // a card with no cycle mark cannot be cycled (the third lesson's rule)
    public bool m_cyclable = true;
    // life of a permanent
    public float m_life;
    // ritual goal
    public float m_goal;
    public bool m_attackable;
    public string m_description = "";
}
