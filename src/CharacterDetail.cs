/*
 * Builds a read-only panel from a CharacterPackData. The static Show instantiates the prefab under
 * the scene's "UI Root" and fills the labels under its General child. The instance removes itself
 * when clicked.
 */
using UnityEngine;

/// <summary>
/// Another player's character over the screen: player, character, level, arena score and
/// equipped medal; a click closes it.
/// </summary>
public class CharacterDetail : MonoBehaviour {
	public static void Show(CharacterPackData data) {
		GameObject l_prefab = Resources.Load<GameObject>("Prefabs/Main/Common/CharacterDetail");
		GameObject l_detail = UITools.AddGameObject(l_prefab, GameObject.Find("UI Root").transform);
		CharacterField l_field;
		// An id missing from DB_Character leaves l_field null, so the name label shows "?" after
		// the player name.
		DB_Character.CharacterMap.TryGetValue(data.m_charData.ID, out l_field);
		Transform l_general = l_detail.transform.Find("General");
		l_general.Find("Name").GetComponent<UILabel>().text = data.m_playerName + " - " + (l_field != null ? l_field.m_name : "?");
		l_general.Find("Level").GetComponent<UILabel>().text = "Lv." + data.m_idData.m_level + "  Score " + data.m_score;
		string l_medal = "-";
		short l_id = JewelryData.GetIDFromKey(data.m_equippedJewelry);
		// Shows "-" unless the key is positive and the id taken from it is in DB_Jewelry. The
		// level comes from the same key.
		if(data.m_equippedJewelry > 0 && DB_Jewelry.JewelryMap.ContainsKey(l_id))
			l_medal = DB_Jewelry.JewelryMap[l_id].m_name + " Lv." + JewelryData.GetLevelFromKey(data.m_equippedJewelry);
		l_general.Find("Medal").GetComponent<UILabel>().text = l_medal;
	}

	void OnClick() {
		UITools.RemoveGameObject(gameObject);
	}
}
