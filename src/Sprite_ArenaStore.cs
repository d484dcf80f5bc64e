/*
 * Fills the arena store screen when the level tree hands it a node. The honor label is refreshed
 * at once and again on every honor-change event from the player's arena data. Each available
 * honor-priced goods entry gets an active copy of the hidden Goods template under the grid, and
 * the grid is laid out after all rows are added. Leave returns to the parent node's screen.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The arena store (the Rank node's last child): the honor the player has left, and the goods of
/// DB_Goods sold for honor that are on sale now, one row each under ScrollView/Grid.
/// </summary>
public class Sprite_ArenaStore : Sprite_LevelNode {
	DataNodeBase m_dataNode;

	void Awake() {
		transform.Find("LeaveButton").GetComponent<UIEventListener>().onClick += OnLeaveButtonClicked;
		// The template stays hidden so that only its active copies, made in SetData, appear as
		// rows.
		transform.Find("Goods").gameObject.SetActive(false);
		MainGameRoot.s_playerData.m_pvpData.m_evt_HonorChanged += OnHonorChanged;
	}

	void OnDestroy() {
		// This undoes the subscription made in Awake, so the player's arena data no longer calls a
		// destroyed store.
		MainGameRoot.s_playerData.m_pvpData.m_evt_HonorChanged -= OnHonorChanged;
	}

	public override void SetData(DataNodeBase dataNode) {
		m_dataNode = dataNode;
		// The amount is ignored because the label always reads the current honor total, so 0 here
		// just forces the first display.
		OnHonorChanged(0);

		GameObject l_template = transform.Find("Goods").gameObject;
		Transform l_grid = transform.Find("ScrollView/Grid");
		foreach(GoodsField l_goods in DB_Goods.GetGoodsList(DB_Goods.GoodsType.Honor)) {
			if(!l_goods.IsAvailable())
				continue;
			GameObject l_row = Instantiate(l_template, l_grid);
			l_row.SetActive(true);
			l_row.transform.Find("Name").GetComponent<UILabel>().text = GetItemName(l_goods.m_item) + " x" + l_goods.m_item.m_count;
			l_row.transform.Find("Price").GetComponent<UILabel>().text = "[honor]" + l_goods.m_priceHonor;
		}
		l_grid.GetComponent<UIGrid>().Reposition();
	}

	public override DataNodeBase GetData() {
		return m_dataNode;
	}

	/// <summary>
	/// Jewelry is looked up by its id cast to short and cards by their id; any other type, or an id
	/// missing from its table, shows the type's name.
	/// </summary>
	static string GetItemName(Attachment item) {
		if(item.m_type == Attachment.AttachmentType.Jewelry && DB_Jewelry.JewelryMap.ContainsKey((short)item.m_id))
			return DB_Jewelry.JewelryMap[(short)item.m_id].m_name;
		if(item.m_type == Attachment.AttachmentType.Card && DB_Card.GetPropertyFieldByID(item.m_id) != null)
			return DB_Card.GetPropertyFieldByID(item.m_id).m_name;
		return item.m_type.ToString();
	}

	void OnHonorChanged(int amount) {
		transform.Find("HonorLeft/Text").GetComponent<UILabel>().text = MainGameRoot.s_playerData.m_pvpData.Honor.ToString();
	}

	void OnLeaveButtonClicked(GameObject go) {
		TurnToParent();
	}
}
