/*
 * Holds the draw-page packs in one lazily loaded static object. Bags loads it on first access, the
 * two lookups search its lists, and UninitializeDB drops it so the next access reloads.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// The packs on the draw page, loaded from Resources "Data/BagList" as
/// { "m_cardBags": [BagField], "m_jewelryBags": [JewelryBagField] }.
/// </summary>
public static class DB_Bag {
	public class BagLists {
		public List<BagField> m_cardBags = new List<BagField>();
		public List<JewelryBagField> m_jewelryBags = new List<JewelryBagField>();
	}

	static BagLists s_bagLists;

	public static BagLists Bags {
		get {
			if(s_bagLists == null)
				InitializeDB();
			return s_bagLists;
		}
	}

	public static void InitializeDB() {
		TextAsset l_text = Resources.Load("Data/BagList") as TextAsset;
		// A missing asset or JSON that parses to null still ends in an empty BagLists, so Bags
		// never returns null.
		s_bagLists = l_text != null ? JsonConvert.DeserializeObject<BagLists>(l_text.text) : null;
		if(s_bagLists == null)
			s_bagLists = new BagLists();
	}

	public static BagField GetCardBag(int id) {
		// Find gives the first pack with that id, or null when none matches.
		return Bags.m_cardBags.Find(b => b.m_id == id);
	}

	public static JewelryBagField GetJewelryBag(int id) {
		return Bags.m_jewelryBags.Find(b => b.m_id == id);
	}

	public static void UninitializeDB() {
		s_bagLists = null;
	}
}
