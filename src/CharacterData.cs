using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// The player's set-up of one character: its name and its deck of card ids.
/// </summary>
public class CharacterData {
	public short ID;
	public string Nickname = "";
	public List<int> m_deck = new List<int>();
	public bool m_invalidDeck;

	// the character's template id, the key of DB_Character
	[JsonIgnore]
	public short TID {
		get { return ID; }
	}
}
