/// <summary>
/// Answers a yes/no query (available, castable) with its flag. A seal is an MT_Card_IsAvailable flag
/// set to false.
/// </summary>
public class Modifier_Flag : Modifier
{
    public bool Flag { get; private set; }

    public Modifier_Flag(ModifierType type, BattleObject owner, bool flag) : base(type, owner)
    {
        Flag = flag;
    }
}
