/// <summary>
/// Another player's character as the server sends it: an arena opponent, a ranking entry or an
/// attacker in the defence record.
/// </summary>
public class CharacterPackData {
	public uint m_playerID;
	public string m_playerName = "";
	public CharacterIDData m_idData = new CharacterIDData();
	public CharacterData m_charData = new CharacterData();
	public int m_score;
	public int m_equippedJewelry;
	// set only in a defence record: how the defence against this attacker ended
	public PvPData.DefenseData m_defenseData;
}
