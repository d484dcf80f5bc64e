/// <summary>
/// The zones of a caster. BP_Parallel holds cards created during the battle before they are placed;
/// BP_Field names the ground as a whole.
/// </summary>
public enum BattlePlace
{
    BP_UNKNOWN = -1,
    BP_Library,
    BP_Hand,
    BP_Ground,
    BP_Pile,
    BP_Nether,
    BP_Parallel,
    BP_Field,
}
