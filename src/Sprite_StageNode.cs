using System;
using UnityEngine;

/// <summary>
/// A stage's row in a chapter, with its energy cost; a click opens the stage screen.
/// </summary>
public class Sprite_StageNode : MonoBehaviour {
	DataNodeStage m_node;
	Action<DataNodeStage> m_onClicked;

	public void SetInfo(DataNodeStage node, Action<DataNodeStage> onClicked) {
		m_node = node;
		m_onClicked = onClicked;
		StageData l_stage = node.m_stageData;
		transform.Find("Title").GetComponent<UILabel>().text = "Stage " + l_stage.m_id + (l_stage.m_enemyType != StageData.EnemyType.Normal ? " (" + l_stage.m_enemyType + ")" : "");
		transform.Find("Cost").GetComponent<UILabel>().text = DB_Curve.GetEnergyCost(l_stage.m_level).ToString();
	}

	void OnClick() {
		if(m_onClicked != null)
			m_onClicked(m_node);
	}
}
