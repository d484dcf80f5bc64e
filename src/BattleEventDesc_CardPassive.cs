/// <summary>
/// A passive of a card starting or stopping to work: its ability and the passive object.
/// </summary>
public class BattleEventDesc_CardPassive : BattleEventDesc
{
    public CardAbility m_cardAbility;
    public CardPassive m_cardPassive;

    public BattleEventDesc_CardPassive(CardAbility cardAbility, CardPassive cardPassive)
    {
        m_cardAbility = cardAbility;
        m_cardPassive = cardPassive;
    }
}
