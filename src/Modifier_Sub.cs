/// <summary>
/// Subtracts a number from the value.
/// </summary>
public class Modifier_Sub : Modifier
{
    public float SubNumber { get; set; }

    public Modifier_Sub(ModifierType type, BattleObject owner, float value) : base(type, owner)
    {
        SubNumber = value;
    }

    public override float Modify(float value)
    {
        return value - SubNumber;
    }
}
