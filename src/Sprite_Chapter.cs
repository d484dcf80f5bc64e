/*
 * Builds one row per child of the chapter node from the StageNode prefab and gives each row
 * OnStageClicked. A stage click turns on that stage's node and hides this screen, and Leave goes
 * back to the parent list.
 */
using UnityEngine;

/// <summary>
/// A chapter's stages: one StageNode row per stage under ScrollView/Table.
/// </summary>
public class Sprite_Chapter : Sprite_LevelNode {
	DataNodeChapter m_dataNode;

	void Awake() {
		transform.Find("TitleBar/LeaveButton").GetComponent<UIEventListener>().onClick += OnLeaveButtonClicked;
	}

	public override void SetData(DataNodeBase dataNode) {
		m_dataNode = (DataNodeChapter)dataNode;

		GameObject l_rowPrefab = Resources.Load<GameObject>("Prefabs/Main/Level/StageNode");
		Transform l_table = transform.Find("ScrollView/Table");
		foreach(DataNodeBase l_child in m_dataNode.m_children) {
			GameObject l_row = UITools.AddGameObject(l_rowPrefab, l_table);
			// Each child must be a DataNodeStage or the cast throws.
			l_row.GetComponent<Sprite_StageNode>().SetInfo((DataNodeStage)l_child, OnStageClicked);
		}
		l_table.GetComponent<UIGrid>().Reposition();
	}

	public override DataNodeBase GetData() {
		return m_dataNode;
	}

	void OnStageClicked(DataNodeStage stage) {
		TurnToChild(stage);
	}

	void OnLeaveButtonClicked(GameObject go) {
		TurnToParent();
	}
}
