/*
 * Holds one other player's CharacterPackData and fills its icon, name and level line. The three
 * buttons, the extra icon and the extra text keep the prefab's state until a Show method turns
 * them on. Each button's Show method stores a callback, and the matching click handler calls it
 * with this row, so the owner learns which player was chosen. A click on a button whose callback
 * was never set does nothing.
 */
using UnityEngine;

/// <summary>
/// A row showing another player's character (the FriendNode prefab), with optional buttons, an
/// icon and a line of text that its owner turns on.
/// </summary>
public class Sprite_Friend : MonoBehaviour {
	/// <summary>
	/// The row passes itself, so one handler can serve every row in a list.
	/// </summary>
	public delegate void ButtonDelegate(Sprite_Friend node);

	public CharacterPackData m_charPackData { get; private set; }

	ButtonDelegate m_onAdditional;
	ButtonDelegate m_onLeft;
	ButtonDelegate m_onRight;

	void Awake() {
		transform.Find("AdditionalButton").GetComponent<UIEventListener>().onClick += OnAdditionalClicked;
		transform.Find("ButtonLeft").GetComponent<UIEventListener>().onClick += OnLeftClicked;
		transform.Find("ButtonRight").GetComponent<UIEventListener>().onClick += OnRightClicked;
	}

	// showScore puts the arena score beside the level (the defence record and the ranking).
	public void SetInfo(CharacterPackData data, bool showScore) {
		m_charPackData = data;
		CharacterField l_field;
		// For an unknown character id, TryGetValue leaves l_field null and the icon falls back to
		// "Unknown".
		DB_Character.CharacterMap.TryGetValue(data.m_charData.ID, out l_field);
		transform.Find("Icon").GetComponent<UISprite>().spriteName = l_field != null ? l_field.m_resourceName : "Unknown";
		transform.Find("Name").GetComponent<UILabel>().text = data.m_playerName;
		transform.Find("Info").GetComponent<UILabel>().text = "Lv." + data.m_idData.m_level + (showScore ? "  Score " + data.m_score : "");
	}

	public void ShowAdditionalButton(string text, ButtonDelegate onClicked, Vector3 offset) {
		m_onAdditional = onClicked;
		ShowButton("AdditionalButton", text, offset);
	}

	public void ShowButtonLeft(string text, ButtonDelegate onClicked, Vector3 offset) {
		m_onLeft = onClicked;
		ShowButton("ButtonLeft", text, offset);
	}

	public void ShowButtonRight(string text, ButtonDelegate onClicked) {
		m_onRight = onClicked;
		// The right button keeps its prefab position.
		ShowButton("ButtonRight", text, Vector3.zero);
	}

	public void ShowOtherIcon(string spriteName) {
		GameObject l_icon = transform.Find("OtherIcon").gameObject;
		l_icon.SetActive(true);
		l_icon.GetComponent<UISprite>().spriteName = spriteName;
	}

	public void ShowAdditionalText(string text) {
		GameObject l_text = transform.Find("AdditionalText").gameObject;
		l_text.SetActive(true);
		l_text.GetComponent<UILabel>().text = text;
	}

	void ShowButton(string path, string text, Vector3 offset) {
		Transform l_button = transform.Find(path);
		l_button.gameObject.SetActive(true);
		// The offset is added to the button's current local position instead of replacing it.
		l_button.localPosition += offset;
		l_button.Find("Label").GetComponent<UILabel>().text = text;
	}

	void OnAdditionalClicked(GameObject go) {
		if(m_onAdditional != null)
			m_onAdditional(this);
	}
	void OnLeftClicked(GameObject go) {
		if(m_onLeft != null)
			m_onLeft(this);
	}
	void OnRightClicked(GameObject go) {
		if(m_onRight != null)
			m_onRight(this);
	}
}
