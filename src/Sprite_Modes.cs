using UnityEngine;

/// <summary>
/// The modes screen: Campaign, Activity and PvP open the root node's children in that order.
/// </summary>
public class Sprite_Modes : Sprite_LevelNode {
	DataNodeBase m_dataNode;

	void Awake() {
		transform.Find("Campaign").GetComponent<UIEventListener>().onClick += OnCampaignClicked;
		transform.Find("Activity").GetComponent<UIEventListener>().onClick += OnActivityClicked;
		transform.Find("PvP").GetComponent<UIEventListener>().onClick += OnPvPClicked;
	}

	public override void SetData(DataNodeBase dataNode) {
		m_dataNode = dataNode;
	}

	public override DataNodeBase GetData() {
		return m_dataNode;
	}

	void OnCampaignClicked(GameObject go) {
		TurnToChild(m_dataNode.m_children[0]);
	}
	void OnActivityClicked(GameObject go) {
		TurnToChild(m_dataNode.m_children[1]);
	}
	void OnPvPClicked(GameObject go) {
		TurnToChild(m_dataNode.m_children[2]);
	}
}
