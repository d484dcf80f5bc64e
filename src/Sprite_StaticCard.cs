using UnityEngine;

/// <summary>
/// A card's face (the Card prefab): picture, name, rarity, and how many the player owns.
/// </summary>
public class Sprite_StaticCard : MonoBehaviour {
	public PropertyField m_propField { get; private set; }

	public void SetInfo(int cardId) {
		m_propField = DB_Card.GetPropertyFieldByID(cardId);
		transform.Find("Image").GetComponent<UISprite>().spriteName = m_propField.m_name;
		transform.Find("Name").GetComponent<UILabel>().text = m_propField.m_name;
		transform.Find("Rarity").GetComponent<UILabel>().text = m_propField.m_rarity.ToString().Replace("CR_", "");
		transform.Find("Count").GetComponent<UILabel>().text = "x" + MainGameRoot.s_playerData.GetCardCount(cardId);
	}

	public void HideAllCount() {
		transform.Find("Count").gameObject.SetActive(false);
	}
}
