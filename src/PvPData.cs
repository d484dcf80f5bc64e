using System;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// The player's arena record: score, results, honor, registered defender, equipped medal and the
/// record of defences fought while away.
/// </summary>
public class PvPData {
	public class DefenseData {
		public enum DefenseType {
			WIN,
			LOSE,
		}
		public DefenseType m_win;
		public uint m_attackerID;
		public DateTime m_time;
	}

	public int m_score;
	public int m_seasonWin;
	public int m_seasonLose;
	public int m_win;
	public int m_lose;
	public int m_honor;
	public short m_fightCharTID;
	public int m_equippedJewelry;
	public LinkedList<DefenseData> m_defenseList = new LinkedList<DefenseData>();

	public event Action<int> m_evt_HonorChanged;
	public event Action m_evt_FighterChanged;

	[JsonIgnore]
	public int Honor {
		get { return m_honor; }
	}

	[JsonIgnore]
	public short FightCharTID {
		get { return m_fightCharTID; }
		set {
			m_fightCharTID = value;
			if(m_evt_FighterChanged != null)
				m_evt_FighterChanged();
		}
	}

	[JsonIgnore]
	public int EquippedJewelry {
		get { return m_equippedJewelry; }
		set { m_equippedJewelry = value; }
	}

	[JsonIgnore]
	public LinkedList<DefenseData> DefenseList {
		get { return m_defenseList; }
	}

	public void AddHonor(int amount) {
		m_honor += amount;
		if(m_evt_HonorChanged != null)
			m_evt_HonorChanged(amount);
	}

	// the server's record is the truth: the local list is rebuilt from it, oldest first
	public void RefreshDefenseListFromData(List<CharacterPackData> data) {
		m_defenseList.Clear();
		foreach(CharacterPackData l_pack in data) {
			DefenseData l_defense = l_pack.m_defenseData;
			if(l_defense == null)
				l_defense = new DefenseData() { m_win = DefenseData.DefenseType.WIN, m_attackerID = l_pack.m_playerID };
			m_defenseList.AddLast(l_defense);
		}
	}
}
