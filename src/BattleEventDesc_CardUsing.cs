/// <summary>
/// A card being used (cast or cycled).
/// </summary>
public class BattleEventDesc_CardUsing : BattleEventDesc
{
    public Card m_usedCard;
    public bool m_isCast;
    // The use's own result, set by Card.Cast and Card.Cycle before BE_PostPlay.
    public Response m_response = Response.R_OK;

    public BattleEventDesc_CardUsing(Card usedCard, bool isCast)
    {
        m_usedCard = usedCard;
        m_isCast = isCast;
    }
}
