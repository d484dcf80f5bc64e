/// <summary>
/// Kinds of use the AI gives a priority limit to.
/// </summary>
public enum PriorityType
{
    PT_CAST,
    PT_CYCLE,
}
