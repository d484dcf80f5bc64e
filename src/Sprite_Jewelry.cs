using UnityEngine;

/// <summary>
/// A piece of jewelry (the Passive prefab): its picture, name and level, and a mark when it is
/// equipped.
/// </summary>
public class Sprite_Jewelry : MonoBehaviour {
	public JewelryField m_field { get; private set; }
	public short m_level { get; private set; }

	public bool Equipped {
		set { transform.Find("Equipped").gameObject.SetActive(value); }
	}

	public void SetInfo(short id, short level) {
		m_field = DB_Jewelry.JewelryMap[id];
		m_level = level;
		transform.Find("Icon").GetComponent<UISprite>().spriteName = m_field.m_resourceName;
		transform.Find("Name").GetComponent<UILabel>().text = m_field.m_name + " Lv." + level;
	}
}
