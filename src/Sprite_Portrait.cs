using UnityEngine;

/// <summary>
/// A caster's portrait in a formation slot: the player's own character, a stage's fixed caster,
/// another player's character, or an empty place.
/// </summary>
public class Sprite_Portrait : MonoBehaviour {
	// the character shown, or null for an empty place
	public object m_data { get; private set; }
	// an ally the player chose for this stage
	public bool m_assist { get; private set; }

	public void SetCharacterData(CharacterData data, uint playerID, int slot, CasterSlotType slotType, Sprite_Slot slotScript, bool assist) {
		Set(data, assist);
		Show(data.ID, data.Nickname);
	}

	public void SetFixData(FixData data, int slot, CasterSlotType slotType, Sprite_Slot slotScript, bool assist) {
		Set(data, assist);
		Show(data.m_caster.m_characterID, string.IsNullOrEmpty(data.m_caster.m_name) ? null : data.m_caster.m_name);
	}

	public void SetPvPData(CharacterPackData data, int slot, CasterSlotType slotType, Sprite_Slot slotScript, bool assist) {
		Set(data, assist);
		Show(data.m_charData.ID, data.m_playerName + " Lv." + data.m_idData.m_level);
	}

	public void SetEmptyData(int slot, CasterSlotType slotType, Sprite_Slot slotScript) {
		Set(null, false);
		transform.Find("Icon").GetComponent<UISprite>().spriteName = "Empty";
		transform.Find("Label/Name").GetComponent<UILabel>().text = "Choose an ally";
	}

	void Set(object data, bool assist) {
		m_data = data;
		m_assist = assist;
	}

	// A name left null is taken from the character table.
	void Show(short characterID, string name) {
		CharacterField l_field;
		DB_Character.CharacterMap.TryGetValue(characterID, out l_field);
		transform.Find("Icon").GetComponent<UISprite>().spriteName = l_field != null ? l_field.m_resourceName : "Unknown";
		transform.Find("Label/Name").GetComponent<UILabel>().text = name ?? (l_field != null ? l_field.m_name : "?");
	}
}
