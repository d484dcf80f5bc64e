using UnityEngine;

/// <summary>
/// A filled equipment slot (the SlotObject prefab): the jewelry's picture and level.
/// </summary>
public class Sprite_JewelrySlot : MonoBehaviour {
	public JewelryField m_field { get; private set; }
	public short m_level { get; private set; }

	public void SetInfo(JewelryField field, short level) {
		m_field = field;
		m_level = level;
		transform.Find("Icon").GetComponent<UISprite>().spriteName = field.m_resourceName;
		transform.Find("Level").GetComponent<UILabel>().text = field.m_name + " Lv." + level;
	}
}
