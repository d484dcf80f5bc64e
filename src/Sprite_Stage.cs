using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A stage's screen: the formation of both teams (slots T1S0.. and T2S0..), each slot's arrow to
/// its target, and Confirm, which starts the stage's battle. T1S1 takes an ally chosen in the
/// AllySelector.
/// </summary>
public class Sprite_Stage : Sprite_LevelNode {
	const int c_slotCount = 3;

	public DataNodeStage m_dataNode { get; private set; }

	List<Sprite_Slot> m_team1 = new List<Sprite_Slot>();
	List<Sprite_Slot> m_team2 = new List<Sprite_Slot>();
	Sprite_Slot m_allySlot;
	CharacterData m_ally;
	bool m_allyFriend;

	void Awake() {
		transform.Find("LeaveButton").GetComponent<UIEventListener>().onClick += OnLeaveButtonClicked;
		transform.Find("Confirm").GetComponent<UIEventListener>().onClick += OnConfirmClicked;
		for(int i = 1;i < c_slotCount;i++)
			transform.Find("T1S" + i).GetComponent<UIEventListener>().onClick += OnAllySlotClicked;
	}

	public override void SetData(DataNodeBase dataNode) {
		m_dataNode = (DataNodeStage)dataNode;

		// Team 1 is the player's side: the player's character in the player's place, the
		// stage's own allies, and, outside the arena, a place for an ally of the player's choice.
		List<object> l_team1 = new List<object>();
		List<object> l_team2 = new List<object>();
		foreach(StageCasterData l_caster in m_dataNode.m_stageData.m_casters) {
			if(l_caster.m_isPlayer)
				l_team1.Add(MainGameRoot.s_playerData.CurrentCharacter);
			else if(l_caster.m_team == 0)
				l_team1.Add(new FixData(l_caster));
			else if(m_dataNode.m_opponent == null)
				l_team2.Add(new FixData(l_caster));
		}
		if(m_dataNode.m_opponent != null)
			l_team2.Add(m_dataNode.m_opponent);
		if(!m_dataNode.m_arena && l_team1.Count < c_slotCount)
			l_team1.Add(null);

		SetupTeam(m_team1, "T1S", CasterSlotType.CST_TEAM1, l_team1);
		SetupTeam(m_team2, "T2S", CasterSlotType.CST_TEAM2, l_team2);
		SetupTargets();
	}

	public override DataNodeBase GetData() {
		return m_dataNode;
	}

	void SetupTeam(List<Sprite_Slot> slots, string prefix, CasterSlotType slotType, List<object> data) {
		slots.Clear();
		for(int i = 0;i < c_slotCount;i++) {
			Transform l_slot = transform.Find(prefix + i);
			if(l_slot == null)
				continue;
			if(i < data.Count) {
				Sprite_Slot l_script = l_slot.GetComponent<Sprite_Slot>();
				l_script.SetData(this, i, slotType, data[i], false);
				slots.Add(l_script);
			} else {
				l_slot.gameObject.SetActive(false);
			}
		}
	}

	// Each caster aims at the caster of the other team in the same place, or at the first one
	// when the other team is smaller. An empty slot has no arrow.
	void SetupTargets() {
		for(int i = 0;i < m_team1.Count;i++) {
			bool l_filled = m_team1[i].PortraitScript.m_data != null;
			m_team1[i].SetArrowVisible(l_filled && m_team2.Count > 0);
			if(l_filled && m_team2.Count > 0)
				m_team1[i].SetTarget(m_team2[i < m_team2.Count ? i : 0].transform);
		}
		for(int i = 0;i < m_team2.Count;i++) {
			m_team2[i].SetArrowVisible(m_team1.Count > 0);
			if(m_team1.Count > 0)
				m_team2[i].SetTarget(m_team1[i < m_team1.Count && m_team1[i].PortraitScript.m_data != null ? i : 0].transform);
		}
	}

	// Only the place left empty for an ally opens the selector.
	void OnAllySlotClicked(GameObject go) {
		Sprite_Slot l_slot = go.GetComponent<Sprite_Slot>();
		if(l_slot.PortraitScript == null || l_slot.PortraitScript.m_data != null && !l_slot.PortraitScript.m_assist)
			return;
		m_allySlot = l_slot;
		GameObject l_prefab = Resources.Load<GameObject>("Prefabs/Main/Level/AllySelector");
		GameObject l_selector = UITools.AddGameObject(l_prefab, transform.parent);
		Sprite_AllySelector l_script = l_selector.GetComponent<Sprite_AllySelector>();
		l_script.RegisterResult(OnAllySelected);
		l_script.SetMode(Sprite_AllySelector.Mode.All, true, null, null);
	}

	void OnAllySelected(CharacterData charData, bool friend, uint playerID) {
		if(charData == null)
			return;
		m_ally = charData;
		m_allyFriend = friend;
		Sprite_Slot l_slot = m_allySlot;
		// a slot makes a new portrait on every SetData, so the old one goes first
		UITools.RemoveGameObject(l_slot.PortraitScript.gameObject);
		l_slot.SetData(this, l_slot.m_slot, CasterSlotType.CST_TEAM1, charData, true);
		SetupTargets();
	}

	// Outside the arena, the server takes the stage's energy cost first; short energy keeps the
	// player here.
	void OnConfirmClicked(GameObject go) {
		if(!m_dataNode.m_arena) {
			IO_Server l_server = ServerFactory.GetServer();
			if(!l_server.RequestEnterStage(MainGameRoot.s_playerGuid, m_dataNode.m_stageData.m_id)) {
				if(l_server.m_lastRequestMessage == ServerReturnType.SRT_NotEnoughCurrency)
					MessageDialog.Show("You don't have enough energy for this stage.");
				else
					MainGameRoot.ServerAccessDeny();
				return;
			}
			MainGameRoot.s_playerData.m_energy -= DB_Curve.GetEnergyCost(m_dataNode.m_stageData.m_level);
		}
		GameData l_gameData = new GameData();
		l_gameData.m_stageID = m_dataNode.m_stageData.m_id;
		l_gameData.m_seed = MainGameRoot.s_rng.Next();
		l_gameData.m_ally = m_ally;
		l_gameData.m_allyFriend = m_allyFriend;
		l_gameData.m_opponent = m_dataNode.m_opponent;
		MainGameRoot.s_gameData = l_gameData;
		MainGameRoot.LoadScene("Battle");
	}

	void OnLeaveButtonClicked(GameObject go) {
		TurnToParent();
	}
}
