using UnityEngine;

/// <summary>
/// A piece of jewelry's detail over the screen: name, level, rarity and description; a click
/// closes it.
/// </summary>
public class PassiveDetail : MonoBehaviour {
	public static void Show(JewelryField field, short level) {
		GameObject l_prefab = Resources.Load<GameObject>("Prefabs/Main/Common/PassiveDetail");
		GameObject l_detail = UITools.AddGameObject(l_prefab, GameObject.Find("UI Root").transform);
		l_detail.transform.Find("Name").GetComponent<UILabel>().text = field.m_name + " Lv." + level;
		l_detail.transform.Find("Rarity").GetComponent<UILabel>().text = field.m_rarity.ToString().Replace("CR_", "");
		l_detail.transform.Find("Description").GetComponent<UILabel>().text = field.m_description;
	}

	void OnClick() {
		UITools.RemoveGameObject(gameObject);
	}
}
