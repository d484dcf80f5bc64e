/// <summary>
/// A price in an event currency: m_amount coins of the event m_coinID names.
/// </summary>
public class ActivityCoin
{
    public int m_coinID;
    public int m_amount;
}
