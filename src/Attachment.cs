/// <summary>
/// An item given to the player (what a shop entry sells): m_count of the thing m_type and m_id
/// name. m_id picks the card or jewelry and is unused for the currencies.
/// </summary>
public class Attachment
{
    public enum AttachmentType
    {
        Gold,
        Stone,
        Honor,
        Energy,
        Card,
        Jewelry,
    }

    public AttachmentType m_type;
    public int m_id;
    public int m_count;
}
