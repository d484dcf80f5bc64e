/// <summary>
/// Rarity of a card or a piece of jewelry, from the most common to the rarest.
/// </summary>
public enum CardRarity
{
    CR_Common,
    CR_Rare,
    CR_Miracle,
    CR_Legendary,
}
