/*
 * Builds one row per child of the campaign node from the ChapterNode prefab and gives each row
 * OnChapterClicked. A row click turns on that chapter's node and turns this one off, while Leave
 * turns back to the parent.
 */
using UnityEngine;

/// <summary>
/// A list of chapters: one ChapterNode row per chapter under ScrollView/Table.
/// </summary>
public class Sprite_Campaign : Sprite_LevelNode {
	DataNodeCampaign m_dataNode;

	void Awake() {
		transform.Find("TitleBar/LeaveButton").GetComponent<UIEventListener>().onClick += OnLeaveButtonClicked;
	}

	public override void SetData(DataNodeBase dataNode) {
		// The cast throws if the node handed in is not a DataNodeCampaign.
		m_dataNode = (DataNodeCampaign)dataNode;

		GameObject l_rowPrefab = Resources.Load<GameObject>("Prefabs/Main/Level/ChapterNode");
		Transform l_table = transform.Find("ScrollView/Table");
		foreach(DataNodeBase l_child in m_dataNode.m_children) {
			GameObject l_row = UITools.AddGameObject(l_rowPrefab, l_table);
			l_row.GetComponent<Sprite_ChapterNode>().SetInfo((DataNodeChapter)l_child, OnChapterClicked);
		}
		l_table.GetComponent<UIGrid>().Reposition();
	}

	public override DataNodeBase GetData() {
		return m_dataNode;
	}

	void OnChapterClicked(DataNodeChapter chapter) {
		TurnToChild(chapter);
	}

	void OnLeaveButtonClicked(GameObject go) {
		TurnToParent();
	}
}
