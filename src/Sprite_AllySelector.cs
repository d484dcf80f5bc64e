/*
 * Lets the player pick a character from a list built by cloning a hidden row template into a grid.
 * It shows either the player's own characters, minus the excluded ones, or, unless the mode is
 * OwnedOnly, the friend list minus excluded friends. A click on a row is matched back to its data
 * through whichever row map is filled. Finish then removes the selector and passes the choice to
 * the registered callback.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Chooses a character: one of the player's own (Owned) or, where allowed, a friend's (Friend).
/// Each choice is a CharacterNode row under Background/Panel/Grid; a click on a row reports it
/// and closes the selector, Cancel closes it with no choice.
/// </summary>
public class Sprite_AllySelector : MonoBehaviour {
	public enum Mode {
		OwnedOnly,
		All,
	}

	/// <summary>
	/// On Cancel the callback receives a null character, friend set to false and player ID 0.
	/// </summary>
	public delegate void ResultDelegate(CharacterData charData, bool friend, uint playerID);

	ResultDelegate m_onResult;
	Mode m_mode;
	bool m_excludeCurrent;
	List<short> m_excludedIDs;
	List<uint> m_excludedFriends;
	/// <summary>
	/// Both maps are keyed by row object so that OnRowClicked can find the clicked row's data. Each
	/// Show method clears both maps first, so only one of them holds rows at a time.
	/// </summary>
	Dictionary<GameObject, CharacterPackData> m_friendRows = new Dictionary<GameObject, CharacterPackData>();
	Dictionary<GameObject, CharacterData> m_ownedRows = new Dictionary<GameObject, CharacterData>();

	void Awake() {
		transform.Find("Owned").GetComponent<UIEventListener>().onClick += OnOwnedClicked;
		transform.Find("Friend").GetComponent<UIEventListener>().onClick += OnFriendClicked;
		transform.Find("Cancel").GetComponent<UIEventListener>().onClick += OnCancelClicked;
		// The template row is hidden; AddRow clones it for each row and activates the clone.
		transform.Find("CharacterNode").gameObject.SetActive(false);
	}

	public void RegisterResult(ResultDelegate onResult) {
		m_onResult = onResult;
	}

	// excludeCurrent leaves out the character the player is playing (it is in the team already);
	// the lists, when given, leave out those characters and those friends.
	public void SetMode(Mode mode, bool excludeCurrent, List<short> excludedIDs, List<uint> excludedFriends) {
		m_mode = mode;
		m_excludeCurrent = excludeCurrent;
		m_excludedIDs = excludedIDs;
		m_excludedFriends = excludedFriends;
		// In OwnedOnly mode the Friend tab is hidden, and the owned list is shown at once.
		transform.Find("Friend").gameObject.SetActive(mode != Mode.OwnedOnly);
		ShowOwned();
	}

	void ClearRows() {
		foreach(GameObject l_row in m_ownedRows.Keys)
			UITools.RemoveGameObject(l_row);
		foreach(GameObject l_row in m_friendRows.Keys)
			UITools.RemoveGameObject(l_row);
		m_ownedRows.Clear();
		m_friendRows.Clear();
	}

	GameObject AddRow(short characterID, string text) {
		Transform l_grid = transform.Find("Background/Panel/Grid");
		GameObject l_template = transform.Find("CharacterNode").gameObject;
		GameObject l_row = Instantiate(l_template, l_grid);
		l_row.SetActive(true);
		CharacterField l_field;
		// An unknown character ID leaves l_field null, so the row shows the "Unknown" sprite.
		DB_Character.CharacterMap.TryGetValue(characterID, out l_field);
		l_row.transform.Find("Icon").GetComponent<UISprite>().spriteName = l_field != null ? l_field.m_resourceName : "Unknown";
		l_row.transform.Find("Name").GetComponent<UILabel>().text = text;
		l_row.GetComponent<UIEventListener>().onClick += OnRowClicked;
		return l_row;
	}

	void ShowOwned() {
		ClearRows();
		PlayerData l_player = MainGameRoot.s_playerData;
		foreach(CharacterData l_char in l_player.CharacterDataList) {
			// Because && binds tighter than ||, a character is skipped either when it is the
			// current one and excludeCurrent is set, or when its ID is in the excluded list.
			if(m_excludeCurrent && l_char == l_player.CurrentCharacter || m_excludedIDs != null && m_excludedIDs.Contains(l_char.ID))
				continue;
			m_ownedRows[AddRow(l_char.ID, l_char.Nickname)] = l_char;
		}
		// The grid is repositioned after all rows are added, so the new rows are laid out.
		transform.Find("Background/Panel/Grid").GetComponent<UIGrid>().Reposition();
	}

	void ShowFriends() {
		ClearRows();
		foreach(CharacterPackData l_pack in MainGameRoot.s_playerData.FriendList)
			if(m_excludedFriends == null || !m_excludedFriends.Contains(l_pack.m_playerID))
				m_friendRows[AddRow(l_pack.m_charData.ID, l_pack.m_playerName + " (friend)")] = l_pack;
		transform.Find("Background/Panel/Grid").GetComponent<UIGrid>().Reposition();
	}

	void OnOwnedClicked(GameObject go) {
		ShowOwned();
	}
	void OnFriendClicked(GameObject go) {
		// This check keeps the friend list closed in OwnedOnly mode even if the Friend tab is
		// clicked.
		if(m_mode != Mode.OwnedOnly)
			ShowFriends();
	}

	void OnRowClicked(GameObject go) {
		CharacterData l_owned;
		CharacterPackData l_friend;
		// An owned pick reports the player's own ID with friend set to false; a friend pick
		// reports that friend's ID.
		if(m_ownedRows.TryGetValue(go, out l_owned))
			Finish(l_owned, false, MainGameRoot.s_playerData.PlayerID);
		else if(m_friendRows.TryGetValue(go, out l_friend))
			Finish(l_friend.m_charData, true, l_friend.m_playerID);
	}

	void OnCancelClicked(GameObject go) {
		Finish(null, false, 0);
	}

	void Finish(CharacterData charData, bool friend, uint playerID) {
		// The selector is removed before the callback runs, so each selector delivers one result.
		UITools.RemoveGameObject(gameObject);
		if(m_onResult != null)
			m_onResult(charData, friend, playerID);
	}
}
