using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The draw page's content (the CardDrawer prefab). Tab/Card and Tab/Jewelry list the card packs
/// or the gem packs under Draw; a click on a pack buys it through the server, and the pieces
/// drawn lie face down under Result/Grid until each is clicked (or Result/OpenAll turns them all).
/// When all are open, Result/Confirm ends the draw and the owner builds a fresh drawer.
/// </summary>
public class Sprite_Drawer : MonoBehaviour {
	VoidDelegate m_onDrawn;
	List<int> m_freeItems;
	VoidDelegate m_onFreeOpened;
	int m_closedCount;
	List<Sprite_CardAnchor> m_anchors = new List<Sprite_CardAnchor>();

	void Awake() {
		transform.Find("Tab/Card").GetComponent<UIEventListener>().onClick += OnCardTabClicked;
		transform.Find("Tab/Jewelry").GetComponent<UIEventListener>().onClick += OnJewelryTabClicked;
		transform.Find("Result/Confirm").GetComponent<UIEventListener>().onClick += OnConfirmClicked;
		transform.Find("Result/OpenAll").GetComponent<UIEventListener>().onClick += OnOpenAllClicked;
		transform.Find("Result").gameObject.SetActive(false);
	}

	public void Setup(VoidDelegate onDrawn) {
		m_onDrawn = onDrawn;
		ShowWallet();
		ShowCardBags();
	}

	// The guides' free parcel: the next gem pack of five opened shows these pieces at no price.
	public void EnableFreeJewelry(List<int> items, VoidDelegate onOpened) {
		m_freeItems = items;
		m_onFreeOpened = onOpened;
	}

	void ShowWallet() {
		PlayerData l_player = MainGameRoot.s_playerData;
		transform.Find("Wallet/Gold").GetComponent<UILabel>().text = "[gold]" + l_player.m_gold;
		transform.Find("Wallet/Stone").GetComponent<UILabel>().text = "[stone]" + l_player.m_stone;
	}

	void ClearBags() {
		NGUITools.DestroyChildren(transform.Find("Draw"));
	}

	void ShowCardBags() {
		ClearBags();
		Transform l_draw = transform.Find("Draw");
		List<BagField> l_bags = DB_Bag.Bags.m_cardBags;
		for(int i = 0;i < l_bags.Count;i++)
			Name(Sprite_CardBag.CreateObject(l_draw, l_bags[i], new Vector3(i * 240f, 0f), OnBagClicked), l_bags[i]);
	}

	void ShowJewelryBags() {
		ClearBags();
		Transform l_draw = transform.Find("Draw");
		List<JewelryBagField> l_bags = DB_Bag.Bags.m_jewelryBags;
		for(int i = 0;i < l_bags.Count;i++)
			Name(Sprite_CardBag.CreateObject(l_draw, l_bags[i], new Vector3(i * 240f, 0f), OnBagClicked), l_bags[i]);
	}

	// A pack's tile is named after its picture (Draw/Golden, Draw/Silver, ...) and shows its name.
	static void Name(Sprite_CardBag bag, BagField field) {
		bag.name = field.m_spriteName;
		bag.transform.Find("Name").GetComponent<UILabel>().text = field.m_bagName;
	}

	void OnCardTabClicked(GameObject go) {
		ShowCardBags();
	}
	void OnJewelryTabClicked(GameObject go) {
		ShowJewelryBags();
	}

	void OnBagClicked(object obj) {
		Sprite_CardBag l_bag = (Sprite_CardBag)obj;
		IO_Server l_server = ServerFactory.GetServer();
		PlayerData l_player = MainGameRoot.s_playerData;

		if(l_bag.m_jewelryBagField != null && l_bag.m_jewelryBagField.m_bagType == BagType.BT_P5 && m_freeItems != null) {
			List<int> l_free = m_freeItems;
			m_freeItems = null;
			ShowResult(l_free, true);
			return;
		}

		BagField l_field = l_bag.m_bagField != null ? l_bag.m_bagField : l_bag.m_jewelryBagField;
		List<int> l_drawn = l_bag.m_bagField != null
			? l_server.DrawCards(MainGameRoot.s_playerGuid, l_field.m_id)
			: l_server.DrawJewelry(MainGameRoot.s_playerGuid, l_field.m_id);
		if(l_drawn == null) {
			if(l_server.m_lastRequestMessage == ServerReturnType.SRT_NotEnoughCurrency)
				MessageDialog.Show("You don't have enough " + (l_field.m_cost.m_stone > 0 ? "power stones" : "gold") + " for " + l_field.m_bagName + ".");
			else if(l_server.m_lastRequestMessage == ServerReturnType.SRT_Unpaid)
				MessageDialog.Show("The purchase of " + l_field.m_bagName + " was not paid.");
			else
				MainGameRoot.ServerAccessDeny();
			return;
		}

		// the server has charged the account and stored the pieces; the local copy follows it
		l_player.m_gold -= l_field.m_cost.m_gold;
		l_player.m_stone -= l_field.m_cost.m_stone;
		foreach(int l_id in l_drawn) {
			if(l_bag.m_bagField != null)
				l_player.AddCard(l_id);
			else
				l_player.JewelryCollection.AddJewelry(l_id);
		}
		ShowWallet();
		ShowResult(l_drawn, l_bag.m_bagField == null);
	}

	void ShowResult(List<int> drawn, bool jewelry) {
		transform.Find("Draw").gameObject.SetActive(false);
		transform.Find("Tab").gameObject.SetActive(false);
		GameObject l_result = transform.Find("Result").gameObject;
		l_result.SetActive(true);
		l_result.transform.Find("Confirm").gameObject.SetActive(false);

		GameObject l_prefab = Resources.Load<GameObject>("Prefabs/Main/Draw/CardAnchor");
		Transform l_grid = l_result.transform.Find("Grid");
		m_closedCount = drawn.Count;
		m_anchors.Clear();
		for(int i = 0;i < drawn.Count;i++) {
			Sprite_CardAnchor l_anchor = UITools.AddGameObject(l_prefab, l_grid).GetComponent<Sprite_CardAnchor>();
			l_anchor.name = "Anchor" + i;
			if(jewelry)
				l_anchor.SetJewelryID(drawn[i], OnAnchorOpened);
			else
				l_anchor.SetCardID(drawn[i], OnAnchorOpened);
			m_anchors.Add(l_anchor);
		}
		l_grid.GetComponent<UIGrid>().Reposition();
	}

	void OnAnchorOpened(GameObject go) {
		if(--m_closedCount > 0)
			return;
		transform.Find("Result/Confirm").gameObject.SetActive(true);
		if(m_onFreeOpened != null) {
			VoidDelegate l_onOpened = m_onFreeOpened;
			m_onFreeOpened = null;
			l_onOpened();
		}
	}

	// Turns every piece still face down.
	void OnOpenAllClicked(GameObject go) {
		foreach(Sprite_CardAnchor l_anchor in m_anchors)
			if(!l_anchor.m_opened)
				l_anchor.ForceClick();
	}

	void OnConfirmClicked(GameObject go) {
		if(m_onDrawn != null)
			m_onDrawn();
	}
}
