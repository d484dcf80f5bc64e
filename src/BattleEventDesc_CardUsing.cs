/// <summary>
/// A card being used (cast or cycled).
/// </summary>
public class BattleEventDesc_CardUsing : BattleEventDesc
{
    public Card m_usedCard;
    public bool m_isCast;

    public BattleEventDesc_CardUsing(Card usedCard, bool isCast)
    {
        m_usedCard = usedCard;
        m_isCast = isCast;
    }
}
