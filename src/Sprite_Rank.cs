/*
 * Drives the arena screen: it shows the registered defender with season statistics and the
 * equipped medal, plus pop-up panels for choosing a medal, the rules, defense records and the
 * top-ten ranking. Awake wires the buttons. Player-data events re-render the statistics when the
 * fighter or honor changes. Record and ranking lists come from server calls and are held in static
 * caches that outlive the screen; they are refetched only after a cooldown. Navigation turns a
 * target data node on first, and turns this node off only if that succeeds; pop-ups open by
 * playing their tweens forward and close by playing them in reverse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class Sprite_Rank : Sprite_LevelNode {
	/// <summary>
	/// Set once by SetData. Its m_children list is indexed by NextNodeType for battle and revenge,
	/// and OnStore takes its last child.
	/// </summary>
	public DataNodeRank m_dataNode { get; private set; }

	/// <summary>
	/// Slot object that RefreshEquippedMedal creates under Equip; it is removed before each rebuild
	/// so only one is shown.
	/// </summary>
	private GameObject m_equippedJewelry;

	/// <summary>
	/// Time of the last successful defense-record fetch; it is static like the cache, so both
	/// persist across instances of this screen.
	/// </summary>
	public static DateTime s_lastRequest = TimeUtility.StandardDateTime;
	/// <summary>
	/// Opponents from the last defense-record fetch. Entry i is paired with the i-th node of
	/// PvPData.DefenseList, so the two counts must match for the record panel to show.
	/// </summary>
	public static List<CharacterPackData> s_arenaDefenserCache = null;
	/// <summary>
	/// Record nodes created by OnRecordClicked, tracked so that ClearDefenseList can remove them.
	/// </summary>
	List<Sprite_Friend> m_friendNodeList = new List<Sprite_Friend>();

	/// <summary>
	/// Set by OnRevengeClicked just before moving to the Revenge node, and reset to null in
	/// OnDisable.
	/// </summary>
	public static CharacterPackData s_candidateOpponent = null;

	/// <summary>
	/// 0 means not fetched: RefreshByCharacterData asks the server only while it is 0, so a server
	/// result of 0 is requested again on the next refresh.
	/// </summary>
	public int m_myRanking = 0;
	/// <summary>
	/// Holds a fraction, not a percent; the ranking label multiplies it by 100.
	/// </summary>
	public float m_myPercentage = 0f;
	/// <summary>
	/// Cooldown timestamp and cache for the top-ten list, handled the same way as the record cache.
	/// </summary>
	public static DateTime s_lastRequestRanking = TimeUtility.StandardDateTime;
	public static List<CharacterPackData> s_rankingCache = null;
	List<Sprite_Friend> m_rankingNodeList = new List<Sprite_Friend>();

	/// <summary>
	/// Handlers are found by child path, so a renamed child makes Find return null and the
	/// GetComponent call throws.
	/// </summary>
	void Awake() {
		transform.Find("LeaveButton").GetComponent<UIEventListener>().onClick += OnLeaveButtonClicked;
		transform.Find("PortraitFrame/Button").GetComponent<UIEventListener>().onClick += OnChooseButtonClicked;

		transform.Find("BeginBattle").GetComponent<UIEventListener>().onClick += OnBeginClicked;
		transform.Find("ArenaStore").GetComponent<UIEventListener>().onClick += OnStore;

		transform.Find("Equip/BG").GetComponent<UIEventListener>().onClick += OnEmptySlotClicked;
		transform.Find("List/Panel/LeaveButton").GetComponent<UIEventListener>().onClick += OnLeaveMedalList;

		transform.Find("Rule").GetComponent<UIEventListener>().onClick += OnRuleClicked;
		// Clicking an open detail panel closes it; Record and Ranking work the same way.
		transform.Find("RuleDetail").GetComponent<UIEventListener>().onClick += OnRuleLeave;

		transform.Find("PortraitFrame/Record").GetComponent<UIEventListener>().onClick += OnRecordClicked;
		transform.Find("Record").GetComponent<UIEventListener>().onClick += OnRecordLeave;

		transform.Find("RankingButton").GetComponent<UIEventListener>().onClick += OnRankingClicked;
		transform.Find("Ranking").GetComponent<UIEventListener>().onClick += OnRankingLeave;
	}

	/// <summary>
	/// The honor handler is added here and removed only in OnDestroy, so the medal count stays
	/// current while the screen is disabled.
	/// </summary>
	void Start() {
		OnFighterChanged();

		MainGameRoot.s_playerData.m_pvpData.m_evt_HonorChanged += OnHonorChanged;

		PvPData l_pvpData = MainGameRoot.s_playerData.m_pvpData;
		if(l_pvpData.FightCharTID == 0) {
			GameObject l_button = transform.Find("PortraitFrame/Record").gameObject;
			UITools.AdjustColor(l_button, UITools.grayColor);
			l_button.GetComponent<BoxCollider2D>().enabled = false;
		}
	}

	void OnDestroy() {
		MainGameRoot.s_playerData.m_pvpData.m_evt_HonorChanged -= OnHonorChanged;
	}

	/// <summary>
	/// Fighter changes are handled only while the screen is enabled; the OnFighterChanged call in
	/// Start covers the first render.
	/// </summary>
	void OnEnable() {
		MainGameRoot.s_playerData.m_pvpData.m_evt_FighterChanged += OnFighterChanged;
	}
	/// <summary>
	/// Resets the screen for the next enable: medal-list and record nodes are destroyed, and the
	/// rule and record panels are set back to tween start and hidden so they don't reopen
	/// half-shown.
	/// </summary>
	void OnDisable() {
		MainGameRoot.s_playerData.m_pvpData.m_evt_FighterChanged -= OnFighterChanged;

		ClearList();
		ClearDefenseList();

		{
			GameObject l_detailObj = transform.Find("RuleDetail").gameObject;
			l_detailObj.GetComponent<UITweener>().tweenFactor = 0f;
			l_detailObj.SetActive(false);
		}
		{
			GameObject l_detailObj = transform.Find("Record").gameObject;
			l_detailObj.GetComponent<UITweener>().tweenFactor = 0f;
			l_detailObj.SetActive(false);
		}

		s_candidateOpponent = null;
	}

	/// <summary>
	/// Fills the portrait and statistics for the registered defender. With m_myRanking 12 and
	/// m_myPercentage 0.0345 the ranking label reads "12 (3.45%)"; a rank of 0 or less shows "-".
	/// </summary>
	void RefreshByCharacterData(CharacterIDData idData, CharacterData charData, PvPData pvpData) {
		CharacterField l_charDB = DB_Character.CharacterMap[idData.ID];

		transform.Find("PortraitFrame/Portrait").GetComponent<UISprite>().spriteName = l_charDB.m_resourceName;
		transform.Find("PortraitFrame/Name").GetComponent<UILabel>().text = charData.Nickname;

		Transform l_statTransform = transform.Find("Statistics");
		l_statTransform.Find("Title").GetComponent<UILabel>().text = Functions.GetTitleFromScore(pvpData.m_score);
		l_statTransform.Find("Rank/Text").GetComponent<UILabel>().text = pvpData.m_score.ToString();
		l_statTransform.Find("Season/Win/Text").GetComponent<UILabel>().text = pvpData.m_seasonWin.ToString();
		l_statTransform.Find("Season/Lose/Text").GetComponent<UILabel>().text = pvpData.m_seasonLose.ToString();
		l_statTransform.Find("Total/Win/Text").GetComponent<UILabel>().text = pvpData.m_win.ToString();
		l_statTransform.Find("Total/Lose/Text").GetComponent<UILabel>().text = pvpData.m_lose.ToString();
		l_statTransform.Find("Medal/Text").GetComponent<UILabel>().text = pvpData.Honor.ToString();

		if(m_myRanking == 0) {
			// Synchronous server call: the pair's key is the rank and its value the fraction.
			var l_myRank = ServerFactory.GetServer().RequestArenaRanking(MainGameRoot.s_playerGuid, MainGameRoot.s_playerData.PlayerID);
			m_myRanking = l_myRank.Key;
			m_myPercentage = l_myRank.Value;
		}
		l_statTransform.Find("Ranking/Text").GetComponent<UILabel>().text = m_myRanking > 0 ? string.Format("{0} ({1:0.00}%)", m_myRanking, m_myPercentage*100f): "-";

		RefreshEquippedMedal(pvpData);
	}

	/// <summary>
	/// Rebuilds the medal slot from the packed EquippedJewelry key. A key of 0 or less, or an id
	/// missing from DB_Jewelry, leaves the slot empty; clicking a built slot opens the medal list.
	/// </summary>
	void RefreshEquippedMedal(PvPData pvpData) {
		if(m_equippedJewelry != null) {
			UITools.RemoveGameObject(m_equippedJewelry);
		}
		if(pvpData != null) {
			if(pvpData.EquippedJewelry > 0) {
				short l_id;
				short l_level;
				// The key packs the id and the level together, and GetIDLevelFromKey splits them
				// back.
				JewelryData.GetIDLevelFromKey(pvpData.EquippedJewelry, out l_id, out l_level);

				if(DB_Jewelry.JewelryMap.ContainsKey(l_id)) {
					GameObject l_jewelryPrefab = Resources.Load<GameObject>("Prefabs/Main/Character/SlotObject");
					m_equippedJewelry = UITools.AddGameObject(l_jewelryPrefab, transform.Find("Equip"));
					m_equippedJewelry.GetComponent<LongPressListener>().m_onClick += OnJewelrySlotClicked;
					Sprite_JewelrySlot l_jewelryScript = m_equippedJewelry.GetComponent<Sprite_JewelrySlot>();
					l_jewelryScript.SetInfo(DB_Jewelry.JewelryMap[l_id], l_level);
				}
			}
		}
	}

	/// <summary>
	/// Used when no defender is registered: the score, totals and honor still come from pvpData,
	/// while the season counts are forced to 0.
	/// </summary>
	void ResetStatistics(PvPData pvpData) {
		transform.Find("PortraitFrame/Portrait").GetComponent<UISprite>().spriteName = "Unknown";
		transform.Find("PortraitFrame/Name").GetComponent<UILabel>().text = "[ff0000]Choose your defender to register[ffffff]";

		Transform l_statTransform = transform.Find("Statistics");
		l_statTransform.Find("Title").GetComponent<UILabel>().text = "Not registered";
		l_statTransform.Find("Rank/Text").GetComponent<UILabel>().text = pvpData.m_score.ToString();
		l_statTransform.Find("Season/Win/Text").GetComponent<UILabel>().text = "0";
		l_statTransform.Find("Season/Lose/Text").GetComponent<UILabel>().text = "0";
		l_statTransform.Find("Total/Win/Text").GetComponent<UILabel>().text = pvpData.m_win.ToString();
		l_statTransform.Find("Total/Lose/Text").GetComponent<UILabel>().text = pvpData.m_lose.ToString();
		l_statTransform.Find("Medal/Text").GetComponent<UILabel>().text = pvpData.Honor.ToString();
	}

	/// <summary>
	/// Empties the medal grid and sets its panel back to tween start, hidden, ready for the next
	/// PopMedalList.
	/// </summary>
	void ClearList() {
		Transform l_grid = transform.Find("List/Scroll/Grid");
		NGUITools.DestroyChildren(l_grid);

		GameObject l_listPanel = transform.Find("List").gameObject;
		l_listPanel.GetComponent<UITweener>().tweenFactor = 0f;
		l_listPanel.SetActive(false);
	}
	/// <summary>
	/// Called before a rebuild so that record nodes don't pile up.
	/// </summary>
	void ClearDefenseList() {
		foreach(Sprite_Friend l_node in m_friendNodeList)
			UITools.RemoveGameObject(l_node.gameObject);
		m_friendNodeList.Clear();
	}
	void ClearRankingList() {
		foreach(Sprite_Friend l_node in m_rankingNodeList)
			UITools.RemoveGameObject(l_node.gameObject);
		m_rankingNodeList.Clear();
	}

	/// <summary>
	/// Only the first call takes effect; later calls keep the original node.
	/// </summary>
	public override void SetData(DataNodeBase dataNode) {
		if(m_dataNode != null)
			return;
		m_dataNode = (DataNodeRank)dataNode;
	}

	public override DataNodeBase GetData() {
		return m_dataNode;
	}

	#region Events
	/// <summary>
	/// FightCharTID 0 means no defender is registered, so the statistics are reset and the record
	/// button is grayed out and made unclickable.
	/// </summary>
	void OnFighterChanged() {
		PlayerData l_playerData = MainGameRoot.s_playerData;
		PvPData l_pvpData = l_playerData.m_pvpData;

		if(l_pvpData.FightCharTID != 0) {
			CharacterIDData l_idData = l_playerData.FightingCharacterIDData;
			CharacterData l_charData = l_playerData.FightingCharacterData;

			RefreshByCharacterData(l_idData, l_charData, l_pvpData);

			SetupRecordButton(true);
		} else {
			ResetStatistics(l_pvpData);
			// ResetStatistics doesn't touch the ranking label, so it is cleared here.
			transform.Find("Statistics/Ranking/Text").GetComponent<UILabel>().text = "-";

			SetupRecordButton(false);
		}
	}
	/// <summary>
	/// The gray color shows that records are unavailable, and the disabled collider stops clicks.
	/// </summary>
	void SetupRecordButton(bool enable) {
		GameObject l_button = transform.Find("PortraitFrame/Record").gameObject;
		UITools.AdjustColor(l_button, enable ? UITools.whiteColor : UITools.grayColor);
		l_button.GetComponent<BoxCollider2D>().enabled = enable;
	}
	void OnHonorChanged(int amount) {
		transform.Find("Statistics/Medal/Text").GetComponent<UILabel>().text = MainGameRoot.s_playerData.m_pvpData.Honor.ToString();
	}

	public void OnStore(GameObject gameObj) {
		DataNodeBase store = m_dataNode.m_children[m_dataNode.m_children.Count-1];
		if(store != null && store.TurnOn()) {
			m_dataNode.TurnOff();
		}
	}
	public void OnBeginClicked(GameObject gameObj) {
		if(m_tweening)
			return;

		// Battle is blocked until a defender is registered, and then by the season timing checks.
		if(MainGameRoot.s_playerData.m_pvpData.FightCharTID == 0) {
			Tooltips.Show("[ff0000]Choose your defender to register[ffffff]", 1.0f);
			return;
		}

		// If moving "now" back by SEASON_BUFFER_TIME gives a different next refresh, a refresh
		// happened within the buffer just past, and that span is treated as result counting.
		DateTime l_nextSeasonStart = TimeUtility.FindNextDayOfWeek(DateTime.UtcNow, Settings.SEASON_REFRESH_DAY);
		DateTime l_shiftedSeasonStart = TimeUtility.FindNextDayOfWeek(DateTime.UtcNow - Settings.SEASON_BUFFER_TIME, Settings.SEASON_REFRESH_DAY);
		if(l_nextSeasonStart != l_shiftedSeasonStart) {
			MessageDialog.Show("Arena is counting for result.\n Please join it later.");
			return;
		}
		// Entry is refused within SEASON_BUFFER_TIME before the next refresh.
		if(DateTime.UtcNow + Settings.SEASON_BUFFER_TIME > l_nextSeasonStart) {
			MessageDialog.Show("Arena's opening time has passed.\nPlease join when it opens the next time.");
			return;
		}

		// Within SEASON_WARNING_TIME of the refresh, a dialog comes first with BeginBattle as its
		// callback, so the battle starts from the dialog.
		if(DateTime.UtcNow + Settings.SEASON_WARNING_TIME > l_nextSeasonStart) {
			MessageDialog.ShowNoOpt("It's only less than an hour away from arena's closing.\nPlease complete your battle before closing,\nor the battle will not be counted.", BeginBattle);
		} else {
			BeginBattle();
		}
	}
	/// <summary>
	/// Moves to the Form child node; this node turns off only if that node turned on.
	/// </summary>
	void BeginBattle() {
		DataNodeBase l_nextNode = m_dataNode.m_children[(int)Sprite_Rank.NextNodeType.Form];
		if(l_nextNode != null && l_nextNode.TurnOn()) {
			m_dataNode.TurnOff();
		}
	}

	/// <summary>
	/// Opens an owned-only ally selector under this screen's parent; the choice comes back through
	/// OnFinishSelectCharacter.
	/// </summary>
	public void OnChooseButtonClicked(GameObject gameObj) {
		GameObject l_allySelectorPrefab = Resources.Load("Prefabs/Main/Level/AllySelector", typeof(GameObject)) as GameObject;
		GameObject l_selector = UITools.AddGameObject(l_allySelectorPrefab, transform.parent);
		Sprite_AllySelector l_selectorScript = l_selector.GetComponent<Sprite_AllySelector>();
		l_selectorScript.RegisterResult(OnFinishSelectCharacter);
		l_selectorScript.SetMode(Sprite_AllySelector.Mode.OwnedOnly, false, null, null);
	}
	/// <summary>
	/// A null charData does nothing. A character with an invalid deck is refused; otherwise the
	/// server must accept the registration before the local defender is set.
	/// </summary>
	void OnFinishSelectCharacter(CharacterData charData, bool friend, uint playerID) {
		if(charData != null) {
			if(charData.m_invalidDeck) {
				MessageDialog.Show("Character's deck is invalid. Please choose another character.");
			} else {
				if(ServerFactory.GetServer().RegisterArenaDefender(MainGameRoot.s_playerGuid, charData.TID)) {
					PlayerData l_playerData = MainGameRoot.s_playerData;
					l_playerData.SetDefender(charData.TID);
				}
			}
		}
	}

	public void OnLeaveButtonClicked(GameObject gameObj) {
		if(m_tweening)
			return;

		// Back goes to the parent node, in the same turn-on-then-turn-off order as the other
		// moves.
		DataNodeBase l_nextNode = m_dataNode.m_parent;
		if(l_nextNode != null && l_nextNode.TurnOn()) {
			m_dataNode.TurnOff();
		}
	}

	void OnJewelrySlotClicked(GameObject go) {
		PopMedalList();
	}
	void OnEmptySlotClicked(GameObject go) {
		PopMedalList();
	}
	/// <summary>
	/// Adds every owned jewelry whose DB entry is a medal-slot item, marks the one whose key equals
	/// the equipped key, and then opens the panel; each entry's click goes to OnMedalSelected.
	/// </summary>
	void PopMedalList() {
		PlayerData l_playerData = MainGameRoot.s_playerData;
		int curEquippedJewelry = l_playerData.m_pvpData.EquippedJewelry;

		{
			GameObject l_passivePrefab = Resources.Load<GameObject>("Prefabs/Main/Character/Passive");
			UIGrid l_grid = transform.Find("List/Scroll/Grid").GetComponent<UIGrid>();

			var l_iter = l_playerData.JewelryCollection.m_jewelryMap.GetEnumerator();
			while(l_iter.MoveNext()) {
				short l_id = JewelryData.GetIDFromKey(l_iter.Current.Key);
				// Owned keys with no DB entry are skipped.
				if(DB_Jewelry.JewelryMap.ContainsKey(l_id)) {
					JewelryField l_jewelry = DB_Jewelry.JewelryMap[l_id];
					if(l_jewelry.m_equipSlot != PassiveSlot.PS_Medal)
						continue;

					GameObject l_passive = UITools.AddGameObject(l_passivePrefab, l_grid.transform);
					Sprite_Jewelry l_passiveScript = l_passive.GetComponent<Sprite_Jewelry>();
					l_passiveScript.SetInfo(JewelryData.GetIDFromKey(l_iter.Current.Key), JewelryData.GetLevelFromKey(l_iter.Current.Key));
					l_passiveScript.Equipped = l_iter.Current.Key == curEquippedJewelry;

					l_passiveScript.transform.localScale = Utils.ToVector3(0.7f);

					l_passive.GetComponent<LongPressListener>().m_onClick += OnMedalSelected;
				}
			}

			// Lays out the children just added to the grid.
			l_grid.Reposition();
		}

		Transform l_panel = transform.Find("List");
		UITools.ActiveAndPlayAllTweener(l_panel.gameObject);

		// Removes any earlier empty-list label so repeated opens don't stack labels, then adds one
		// if no medal entry was created.
		UITools.RemoveLabel(l_panel);
		if(transform.Find("List/Scroll/Grid").transform.childCount == 0) {
			UITools.AddLabel(l_panel, "You currently don't have any emblem for equipping.", 20);
		}
	}
	/// <summary>
	/// Rebuilds the packed key of the clicked medal to send to the server.
	/// </summary>
	void OnMedalSelected(GameObject go) {
		Sprite_Jewelry l_script = go.GetComponent<Sprite_Jewelry>();
		int l_passiveKey = JewelryData.GetKeyFromIDLevel(l_script.m_field.m_id, l_script.m_level);
		
		// selecting the equipped emblem again unequips it
		if(l_passiveKey == MainGameRoot.s_playerData.m_pvpData.EquippedJewelry)
			l_passiveKey = 0;

		// Local state changes only after the server succeeds; on failure ServerAccessDeny is
		// called. Either way the list closes, and OnFinishTween then empties it.
		if(ServerFactory.GetServer().EquipMedal(MainGameRoot.s_playerGuid, l_passiveKey)) {
			PvPData l_pvpData = MainGameRoot.s_playerData.m_pvpData;
			l_pvpData.EquippedJewelry = l_passiveKey;

			RefreshEquippedMedal(l_pvpData);
		} else
			MainGameRoot.ServerAccessDeny();

		UITools.PlayAllTweener(transform.Find("List").gameObject, false, this, "OnFinishTween", true);
	}
	void OnLeaveMedalList(GameObject go) {
		UITools.PlayAllTweener(transform.Find("List").gameObject, false, this, "OnFinishTween", true);
	}

	/// <summary>
	/// Handles the List panel's tweens: only the reverse, closing direction clears the list.
	/// </summary>
	void OnFinishTween(UITweener tw) {
		if(tw.direction == AnimationOrTween.Direction.Reverse) {
			ClearList();
		}
	}

	void OnRuleClicked(GameObject go) {
		Transform l_detailPanel = transform.Find("RuleDetail");
		UITools.ActiveAndPlayAllTweener(l_detailPanel.gameObject);
	}
	void OnRuleLeave(GameObject go) {
		UITools.PlayAllTweener(transform.Find("RuleDetail").gameObject, false, this, "OnFinishLeave", true);
	}

	/// <summary>
	/// Refetches records when the cooldown has passed, nothing is cached, or the cache count
	/// differs from DefenseList. On failure a rest message or an error is shown, and any older
	/// cache stays.
	/// </summary>
	void OnRecordClicked(GameObject go) {
		PvPData l_pvpData = MainGameRoot.s_playerData.m_pvpData;
		if(DateTime.UtcNow - s_lastRequest > Settings.DEFENSE_RECORD_COOLDOWN ||
			s_arenaDefenserCache == null || l_pvpData.DefenseList.Count != s_arenaDefenserCache.Count) {
			List<CharacterPackData> defenserList = ServerFactory.GetServer().RequestArenaDefenseData(MainGameRoot.s_playerGuid);
			if(defenserList != null) {
				s_arenaDefenserCache = defenserList;

				// Brings DefenseList in line with the fetched list so that the pairing by position
				// below holds.
				l_pvpData.RefreshDefenseListFromData(defenserList);

				s_lastRequest = DateTime.UtcNow;
			} else {
				if(ServerFactory.GetServer().m_lastRequestMessage == ServerReturnType.SRT_Resting) {
					string l_restString = ServerFactory.GetServer().RequestServerRestString(Settings.Language.enUS);
					MessageDialog.Show(l_restString);
				} else {
					MessageDialog.Show("Fail to retrieve combat information.\nPlease try again later.");
				}
			}
		}

		// The panel is shown only when both lists exist and match in count, because entries are
		// paired by position.
		if(l_pvpData.DefenseList != null && s_arenaDefenserCache != null && l_pvpData.DefenseList.Count == s_arenaDefenserCache.Count) {
			ClearDefenseList();
			GameObject l_friendPrefab = Resources.Load<GameObject>("Prefabs/Main/Social/FriendNode");
			UIGrid l_grid = transform.Find("Record/Scroll/Grid").GetComponent<UIGrid>();
			// Walks both lists from the end together, pairing cache index i with the matching
			// DefenseList node, so the last entry is added first.
			LinkedListNode<PvPData.DefenseData> l_iter = l_pvpData.DefenseList.Last;
			for(int i = s_arenaDefenserCache.Count-1;i > -1;i--) {
				PvPData.DefenseData l_defenseData = l_iter.Value;

				CharacterPackData l_packData = s_arenaDefenserCache[i];
				GameObject l_friendNode = UITools.AddGameObject(l_friendPrefab, l_grid.transform);
				Sprite_Friend l_friendScript = l_friendNode.GetComponent<Sprite_Friend>();
				l_friendScript.SetInfo(l_packData, true);
				l_friendScript.ShowAdditionalButton("View", OnDetailClicked, new Vector3(36f, 0f));
				// Revenge is offered only for LOSE records; the icon reads Win for WIN and Lose
				// for anything else.
				if(l_defenseData.m_win == PvPData.DefenseData.DefenseType.LOSE) {
					l_friendScript.ShowButtonLeft("Revenge", OnRevengeClicked, new Vector3(36f, 0f));
				}
				l_friendScript.ShowOtherIcon(l_defenseData.m_win == PvPData.DefenseData.DefenseType.WIN ? "Win" : "Lose");

				m_friendNodeList.Add(l_friendScript);

				l_iter = l_iter.Previous;
			}

			l_grid.Reposition();

			UITools.ActiveAndPlayAllTweener(transform.Find("Record").gameObject);
		}
	}
	void OnDetailClicked(Sprite_Friend friendScript) {
		CharacterDetail.Show(friendScript.m_charPackData);
	}
	/// <summary>
	/// Stores the chosen opponent, then moves to the Revenge child node.
	/// </summary>
	void OnRevengeClicked(Sprite_Friend friendScript) {
		s_candidateOpponent = friendScript.m_charPackData;

		DataNodeBase l_nextNode = m_dataNode.m_children[(int)Sprite_Rank.NextNodeType.Revenge];
		if(l_nextNode != null && l_nextNode.TurnOn()) {
			m_dataNode.TurnOff();
		}
	}

	void OnRecordLeave(GameObject go) {
		UITools.PlayAllTweener(transform.Find("Record").gameObject, false, this, "OnFinishLeave", true);
	}

	/// <summary>
	/// Shared close callback for the rules, record and ranking panels; the panel is deactivated
	/// only at the end of the reverse tween.
	/// </summary>
	void OnFinishLeave(UITweener tw) {
		if(tw.direction == AnimationOrTween.Direction.Reverse) {
			tw.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Requests ranks 1 to 10, with the same cooldown and failure handling as records; a failed
	/// request falls back to any earlier cache.
	/// </summary>
	void OnRankingClicked(GameObject go) {
		PvPData l_pvpData = MainGameRoot.s_playerData.m_pvpData;
		if(DateTime.UtcNow - s_lastRequestRanking > Settings.RANKING_COOLDOWN ||
			s_rankingCache == null) {
			List<CharacterPackData> rankingList = ServerFactory.GetServer().RequestArenaRankingList(MainGameRoot.s_playerGuid, 1, 10);
			if(rankingList != null) {
				s_rankingCache = rankingList;

				s_lastRequestRanking = DateTime.UtcNow;
			} else {
				if(ServerFactory.GetServer().m_lastRequestMessage == ServerReturnType.SRT_Resting) {
					string l_restString = ServerFactory.GetServer().RequestServerRestString(Settings.Language.enUS);
					MessageDialog.Show(l_restString);
				} else {
					MessageDialog.Show("Fail to retrieve combat information.\nPlease try again later.");
				}
			}
		}

		if(s_rankingCache != null) {
			ClearRankingList();
			GameObject l_friendPrefab = Resources.Load<GameObject>("Prefabs/Main/Social/FriendNode");
			UIGrid l_grid = transform.Find("Ranking/Scroll/Grid").GetComponent<UIGrid>();
			for(int i = 0, cnt = s_rankingCache.Count;i < cnt;i++) {
				CharacterPackData l_packData = s_rankingCache[i];
				GameObject l_friendNode = UITools.AddGameObject(l_friendPrefab, l_grid.transform);
				Sprite_Friend l_friendScript = l_friendNode.GetComponent<Sprite_Friend>();
				l_friendScript.SetInfo(l_packData, false);
				l_friendScript.ShowButtonRight("View", OnDetailClicked);
				// The rank follows list position, so index 0 shows "Rank 1".
				l_friendScript.ShowAdditionalText("Rank " + (i+1));

				m_rankingNodeList.Add(l_friendScript);
			}

			l_grid.Reposition();

			UITools.ActiveAndPlayAllTweener(transform.Find("Ranking").gameObject);
		}
	}
	void OnRankingLeave(GameObject go) {
		UITools.PlayAllTweener(transform.Find("Ranking").gameObject, false, this, "OnFinishLeave", true);
	}

	void OnOnlinePvPClicked(GameObject go) {
		StartCoroutine(CO_OnOnlinePvPClicked(go));
	}
	/// <summary>
	/// Holds the loading indicator for one second. Loading.End is called before branching, so
	/// either outcome runs with the indicator closed.
	/// </summary>
	IEnumerator CO_OnOnlinePvPClicked(GameObject go) {
		Loading.Begin();

		bool result = false;
		yield return new WaitForSeconds(1.0f);
		result = true;

		Loading.End();

		if(result) {
			EnterOnlineRoom();
		} else {
			MessageDialog.Show("Fail to connect to battle server.\nPlease make sure you are online and try again later.");
		}
	}

	void EnterOnlineRoom() {
	}
	#endregion
}
