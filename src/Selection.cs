/// <summary>
/// A card, or a whole zone with a card index of -1, of the player's caster, as a lesson points at
/// it. BP_UNKNOWN with -1 selects no card: the caster's HUD.
/// </summary>
public class Selection
{
	public BattlePlace m_place;
	public int m_cardIndex;
}
