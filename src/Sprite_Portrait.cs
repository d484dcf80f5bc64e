using UnityEngine;

/// <summary>
/// A caster's portrait in a formation slot: the player's own character, a stage's fixed caster,
/// another player's character, or an empty place.
/// </summary>
public class Sprite_Portrait : MonoBehaviour {
	public object m_data { get; private set; }
	public Sprite_Slot m_slot { get; private set; }
	public int m_slotIndex { get; private set; }
	public CasterSlotType m_slotType { get; private set; }
	// a friend's character, or an ally the game plays by itself
	public bool m_assist { get; private set; }

	public void SetCharacterData(CharacterData data, uint playerID, int slot, CasterSlotType slotType, Sprite_Slot slotScript, bool assist) {
		Set(data, slot, slotType, slotScript, assist);
		Show(data.ID, data.Nickname);
	}

	public void SetFixData(FixData data, int slot, CasterSlotType slotType, Sprite_Slot slotScript, bool assist) {
		Set(data, slot, slotType, slotScript, assist);
		Show(data.m_caster.m_characterID, string.IsNullOrEmpty(data.m_caster.m_name) ? null : data.m_caster.m_name);
	}

	public void SetPvPData(CharacterPackData data, int slot, CasterSlotType slotType, Sprite_Slot slotScript, bool assist) {
		Set(data, slot, slotType, slotScript, assist);
		Show(data.m_charData.ID, data.m_playerName + " Lv." + data.m_idData.m_level);
	}

	public void SetEmptyData(int slot, CasterSlotType slotType, Sprite_Slot slotScript) {
		Set(null, slot, slotType, slotScript, false);
		transform.Find("Icon").GetComponent<UISprite>().spriteName = "Empty";
		transform.Find("Label/Name").GetComponent<UILabel>().text = "Choose an ally";
	}

	void Set(object data, int slot, CasterSlotType slotType, Sprite_Slot slotScript, bool assist) {
		m_data = data;
		m_slotIndex = slot;
		m_slotType = slotType;
		m_slot = slotScript;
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
