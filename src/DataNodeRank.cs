/// <summary>
/// The arena. Its children are its next nodes in NextNodeType order (the fight, the revenge),
/// and the store last.
/// </summary>
public class DataNodeRank : DataNodeBase {
	public DataNodeRank(StageData pvpStage) : base("Prefabs/Main/Level/Rank") {
		AddChild(new DataNodeStage(pvpStage, true));
		AddChild(new DataNodeStage(pvpStage, true, true));
		AddChild(new DataNodeBase("Prefabs/Main/Level/Store"));
	}
}
