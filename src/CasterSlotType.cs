/// <summary>
/// Which side a caster slot is on (bit flags).
/// </summary>
[System.Flags]
public enum CasterSlotType {
	CST_TEAM1 = 1,
	CST_TEAM2 = 2,
}
