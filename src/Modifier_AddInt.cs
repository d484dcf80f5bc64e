/// <summary>
/// Adds a whole number to the value (priorities).
/// </summary>
public class Modifier_AddInt : Modifier
{
    public int AddNumber { get; set; }

    public Modifier_AddInt(ModifierType type, BattleObject owner, int value) : base(type, owner)
    {
        AddNumber = value;
    }

    public override float Modify(float value)
    {
        return value + AddNumber;
    }

    public override int ModifyInt(int value)
    {
        return value + AddNumber;
    }
}
