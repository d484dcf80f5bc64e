/// <summary>
/// The kind of a card, read from its data row.
/// </summary>
public enum CardType
{
    CT_Sorcery,
    CT_Creature,
    CT_Enchantment,
    CT_Trap,
    CT_Ritual,
    CT_Permanent,
}
