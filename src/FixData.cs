/// <summary>
/// A fixed (non-player) caster of a stage, as a formation slot shows it.
/// </summary>
public class FixData {
	public StageCasterData m_caster;

	public FixData(StageCasterData caster) {
		m_caster = caster;
	}
}
