using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The jewelry page of the character screen (MainPanel/II_Character/B_Jewelry). Its browser grid
/// holds one cell for each piece the player owns. On the combine page the first piece clicked is
/// the one strengthened and the next ones are its materials; Combine/Combine spends them. A piece
/// below the top level gains levels, one at the top level is upgraded to its next star.
/// </summary>
public class Sprite_JewelryOpt : MonoBehaviour
{
	public const short MaxLevel = 10;

	private Transform m_grid;

	private UILabel m_prob;

	/// <summary>
	/// The key of each grid cell, in grid order.
	/// </summary>
	private List<int> m_items = new List<int>();

	private int m_target = -1;

	private List<int> m_materials = new List<int>();

	private bool m_combining;

	private VoidDelegate m_onCheatDone;

	private void Awake()
	{
		this.m_grid = base.transform.Find("Browser/Scroll/Grid");
		this.m_prob = base.transform.Find("Combine/Prob/Number").GetComponent<UILabel>();
		base.transform.Find("FixPart/Options/Combine").GetComponent<UIEventListener>().onClick += new UIEventListener.VoidDelegate(this.OnCombinePage);
		base.transform.Find("Equip/Slots/Slot0").GetComponent<UIEventListener>().onClick += new UIEventListener.VoidDelegate(this.OnEquipSlot);
		base.transform.Find("Combine/Combine").GetComponent<UIEventListener>().onClick += new UIEventListener.VoidDelegate(this.OnCombine);
	}

	private void OnEnable()
	{
		if (MainGameRoot.s_playerData != null)
		{
			this.InvalidateItems();
		}
	}

	/// <summary>
	/// The next combine or upgrade gives the best result (the top level, or the next star), then
	/// onDone is called.
	/// </summary>
	public void EnableCheatCombine(VoidDelegate onDone)
	{
		this.m_onCheatDone = onDone;
	}

	/// <summary>
	/// Rebuilds the browser grid from the player's collection, ordered by id and level. The piece
	/// being strengthened stays chosen while the player still holds it; the materials are cleared.
	/// </summary>
	public void InvalidateItems()
	{
		int targetKey = (this.m_target >= 0 ? this.m_items[this.m_target] : -1);
		List<Transform> old = new List<Transform>();
		foreach (Transform cell in this.m_grid)
		{
			old.Add(cell);
		}
		foreach (Transform cell in old)
		{
			cell.SetParent(null, false);
			UnityEngine.Object.Destroy(cell.gameObject);
		}
		this.m_items.Clear();
		foreach (KeyValuePair<int, int> pair in MainGameRoot.s_playerData.JewelryCollection.m_jewelryMap)
		{
			for (int i = 0; i < pair.Value; i++)
			{
				this.m_items.Add(pair.Key);
			}
		}
		this.m_items.Sort();
		foreach (int key in this.m_items)
		{
			GameObject cell = new GameObject(string.Concat("Item", this.m_grid.childCount.ToString()));
			cell.transform.SetParent(this.m_grid, false);
			UIWidget widget = cell.AddComponent<UIWidget>();
			widget.width = 100;
			widget.height = 100;
			cell.AddComponent<UIEventListener>().onClick += new UIEventListener.VoidDelegate(this.OnItem);
			GameObject label = new GameObject("Label");
			label.transform.SetParent(cell.transform, false);
			label.AddComponent<UILabel>().text = Sprite_JewelryOpt.GetName(key);
		}
		this.m_target = this.m_items.IndexOf(targetKey);
		this.m_materials.Clear();
	}

	private static string GetName(int key)
	{
		short id;
		short level;
		JewelryData.GetIDLevelFromKey(key, out id, out level);
		JewelryField field;
		string name = (DB_Jewelry.JewelryMap != null && DB_Jewelry.JewelryMap.TryGetValue(id, out field) ? field.m_name : string.Concat("Jewelry ", id.ToString()));
		return string.Concat(name, " Lv", level.ToString());
	}

	private void OnCombinePage(GameObject go)
	{
		this.m_combining = true;
		this.m_target = -1;
		this.InvalidateItems();
		Debug.Log("Jewelry: choose the piece to strengthen, then its materials");
	}

	private void OnEquipSlot(GameObject go)
	{
		this.m_combining = false;
		this.m_target = -1;
		this.InvalidateItems();
		Debug.Log("Jewelry: choose a piece for slot 0");
	}

	private void OnItem(GameObject go)
	{
		int index = 0;
		while (index < this.m_grid.childCount && this.m_grid.GetChild(index) != go.transform)
		{
			index++;
		}
		if (!this.m_combining)
		{
			Debug.Log(string.Concat("Jewelry: ", Sprite_JewelryOpt.GetName(this.m_items[index]), " equipped in slot 0"));
		}
		else if (this.m_target < 0)
		{
			this.m_target = index;
			Debug.Log(string.Concat("Jewelry: strengthening ", Sprite_JewelryOpt.GetName(this.m_items[index])));
		}
		else if (index != this.m_target && !this.m_materials.Contains(index))
		{
			this.m_materials.Add(index);
			short level = JewelryData.GetLevelFromKey(this.m_items[this.m_target]);
			this.m_prob.text = (level >= Sprite_JewelryOpt.MaxLevel ? "Upgrade" : string.Concat("Lv", (level + 1).ToString(), "-", System.Math.Min(level + this.m_materials.Count, Sprite_JewelryOpt.MaxLevel).ToString()));
		}
	}

	/// <summary>
	/// Spends the materials on the chosen piece. Without the guide's cheat each material adds a
	/// level by luck (at least one in all); the cheat gives the top level. A piece already at the
	/// top level becomes its next star at level 1.
	/// </summary>
	private void OnCombine(GameObject go)
	{
		if (this.m_target < 0 || this.m_materials.Count == 0)
		{
			Debug.Log("Jewelry: choose a piece and its materials first");
			return;
		}
		int key = this.m_items[this.m_target];
		short id;
		short level;
		JewelryData.GetIDLevelFromKey(key, out id, out level);
		int result;
		if (level >= Sprite_JewelryOpt.MaxLevel)
		{
			JewelryField field;
			short upgradeID = (DB_Jewelry.JewelryMap != null && DB_Jewelry.JewelryMap.TryGetValue(id, out field) ? field.m_upgradeID : (short)0);
			if (upgradeID <= 0 && this.m_onCheatDone != null)
			{
				// The guide's upgrade gives the next star, which its pieces are numbered after.
				upgradeID = (short)(id + 1);
			}
			if (upgradeID <= 0)
			{
				Debug.Log(string.Concat("Jewelry: ", Sprite_JewelryOpt.GetName(key), " has no upgrade"));
				return;
			}
			result = JewelryData.GetKeyFromIDLevel(upgradeID, 1);
		}
		else
		{
			int gain = (this.m_onCheatDone != null ? Sprite_JewelryOpt.MaxLevel : 1 + MainGameRoot.s_rng.Next(this.m_materials.Count));
			result = JewelryData.GetKeyFromIDLevel(id, (short)System.Math.Min(level + gain, Sprite_JewelryOpt.MaxLevel));
		}
		Dictionary<int, int> map = MainGameRoot.s_playerData.JewelryCollection.m_jewelryMap;
		this.m_materials.Add(this.m_target);
		foreach (int index in this.m_materials)
		{
			int spent = this.m_items[index];
			map[spent] = map[spent] - 1;
			if (map[spent] <= 0)
			{
				map.Remove(spent);
			}
		}
		MainGameRoot.s_playerData.JewelryCollection.AddJewelry(result);
		Debug.Log(string.Concat("Jewelry: ", Sprite_JewelryOpt.GetName(key), " became ", Sprite_JewelryOpt.GetName(result)));
		this.m_items[this.m_target] = result;
		this.InvalidateItems();
		VoidDelegate onDone = this.m_onCheatDone;
		this.m_onCheatDone = null;
		if (onDone != null)
		{
			onDone();
		}
	}
}
