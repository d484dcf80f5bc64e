using UnityEngine;

/// <summary>
/// The level page (MainPanel/I_Level): builds the level tree from DB_Level and shows its root,
/// the modes screen (campaign, activities, arena), and the energy left in PlayerInfo.
/// </summary>
public class Sprite_Level : MonoBehaviour {
	DataNodeBase m_root;

	void Awake() {
		DataNodeBase.s_screenParent = transform;
		DataNodeBase.s_template_Portrait = Resources.Load<GameObject>("Prefabs/Main/Level/Portrait");

		LevelData l_levelData = DB_Level.s_levelData;
		m_root = new DataNodeBase("Prefabs/Main/Level/Modes");
		m_root.AddChild(new DataNodeCampaign(l_levelData.m_campaignData));
		m_root.AddChild(new DataNodeCampaign(l_levelData.m_activityData));
		StageData l_pvpStage = null;
		if(l_levelData.m_pvpData.m_chapterList.Count > 0 && l_levelData.m_pvpData.m_chapterList[0].m_stageList.Count > 0)
			l_pvpStage = l_levelData.m_pvpData.m_chapterList[0].m_stageList[0];
		m_root.AddChild(new DataNodeRank(l_pvpStage));
	}

	void Start() {
		m_root.TurnOn();

		// the energy left, of the most the current character's level holds (a player with no
		// character yet has none)
		PlayerData l_player = MainGameRoot.s_playerData;
		if(l_player.CurrentCharacterIDData != null)
			transform.root.Find("PlayerInfo/Energy/Text").GetComponent<UILabel>().text = l_player.m_energy + "/" + DB_Curve.GetMaxEnergy(l_player.CurrentCharacterIDData.m_level);
	}
}
