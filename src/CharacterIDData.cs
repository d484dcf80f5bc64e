/// <summary>
/// A character the player has unlocked: its id in DB_Character and its growth.
/// </summary>
public class CharacterIDData {
	public short ID;
	public short m_level = 1;
	public int m_exp;
	// how many casters this character brings into a stage
	public int m_slotCount = 1;

	public int GetSlotCount() {
		return m_slotCount;
	}
}
