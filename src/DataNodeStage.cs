/// <summary>
/// A stage: its screen shows the formation and starts the battle. An arena stage fights another
/// player's character instead of the stage's own casters.
/// </summary>
public class DataNodeStage : DataNodeBase {
	public StageData m_stageData;
	public CharacterPackData m_opponent;
	// an arena fight is one against one, with no ally
	public bool m_arena;
	// a revenge takes the opponent the arena picked when it turns this node on
	bool m_revenge;

	public DataNodeStage(StageData stageData, bool arena = false, bool revenge = false) : base("Prefabs/Main/Level/Stage") {
		m_stageData = stageData;
		m_arena = arena;
		m_revenge = revenge;
	}

	public override bool TurnOn() {
		if(m_stageData == null)
			return false;
		if(m_revenge) {
			if(Sprite_Rank.s_candidateOpponent == null)
				return false;
			m_opponent = Sprite_Rank.s_candidateOpponent;
		}
		return base.TurnOn();
	}
}
