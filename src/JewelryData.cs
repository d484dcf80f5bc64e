using System.Collections.Generic;

/// <summary>
/// The player's jewelry collection. A key packs a jewelry id and its level into one int
/// (id in the high 16 bits, level in the low 16 bits); the map counts the pieces of each key.
/// </summary>
public class JewelryData {
	public Dictionary<int, int> m_jewelryMap = new Dictionary<int, int>();

	public static short GetIDFromKey(int key) {
		return (short)(key >> 16);
	}

	public static short GetLevelFromKey(int key) {
		return (short)(key & 0xffff);
	}

	public static void GetIDLevelFromKey(int key, out short id, out short level) {
		id = GetIDFromKey(key);
		level = GetLevelFromKey(key);
	}

	public static int GetKeyFromIDLevel(short id, short level) {
		return (id << 16) | (ushort)level;
	}

	public void AddJewelry(int key) {
		int l_count;
		m_jewelryMap.TryGetValue(key, out l_count);
		m_jewelryMap[key] = l_count + 1;
	}

	public void AddJewelryList(List<int> keys) {
		foreach(int l_key in keys)
			AddJewelry(l_key);
	}

	// makes this collection a copy of another
	public void CloneFrom(JewelryData other) {
		m_jewelryMap = new Dictionary<int, int>(other.m_jewelryMap);
	}
}
