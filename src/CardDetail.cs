using UnityEngine;

/// <summary>
/// A card's detail over the screen: name, rarity and the card picture; a click closes it.
/// </summary>
public class CardDetail : MonoBehaviour {
	public static void Show(PropertyField field) {
		GameObject l_prefab = Resources.Load<GameObject>("Prefabs/Main/Common/CardDetail");
		GameObject l_detail = UITools.AddGameObject(l_prefab, GameObject.Find("UI Root").transform);
		l_detail.transform.Find("Card").GetComponent<Sprite_StaticCard>().SetInfo(field.m_id);
		l_detail.transform.Find("Name").GetComponent<UILabel>().text = field.m_name;
		l_detail.transform.Find("Rarity").GetComponent<UILabel>().text = field.m_rarity.ToString().Replace("CR_", "");
	}

	void OnClick() {
		UITools.RemoveGameObject(gameObject);
	}
}
