/// <summary>
/// Statuses a caster can carry for a number of turns. The name is the effect data key.
/// </summary>
public enum CasterStatus
{
    CS_FREEZE,
}
