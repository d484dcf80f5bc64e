using System.Collections.Generic;

/// <summary>
/// A fixed (non-player) caster of a stage: which character, its level and its deck.
/// </summary>
public class FixData {
	public short m_characterID;
	public short m_level = 1;
	public string m_nickname = "";
	public List<int> m_deck = new List<int>();
}
