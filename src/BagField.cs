using System;
using System.Collections.Generic;

/// <summary>
/// A card pack on the draw page: its look, its price and what it holds. A draw takes m_count cards
/// from m_pool, each first choosing a rarity by m_rarityWeight (common, rare, miracle, legendary).
/// </summary>
public class BagField {
	public int m_id;
	public string m_bagName = "";
	public string m_spriteName = "";
	public string m_effectName = "";
	public string m_description = "";
	public float m_effectLengthX;
	public float m_effectLengthY;
	public float m_effectLengthZ;
	public BagType m_bagType;
	public Currency m_cost = new Currency();
	public Currency m_origCost = new Currency();
	// a price in real money; such a pack is sold only through the store's purchase
	public float m_priceMoney;
	public int m_count = 1;
	public List<int> m_pool = new List<int>();
	public List<int> m_rarityWeight = new List<int>();
	// pictures shown instead of m_spriteName inside their time windows
	public List<DatedSprite> m_datedSprites = new List<DatedSprite>();

	public class DatedSprite {
		public string m_spriteName;
		public DateTime m_beginTime;
		public DateTime m_endTime;
	}

	public string GetSpriteName(DateTime utc) {
		foreach(DatedSprite l_sprite in m_datedSprites) {
			if(utc >= l_sprite.m_beginTime && utc < l_sprite.m_endTime)
				return l_sprite.m_spriteName;
		}
		return m_spriteName;
	}
}
