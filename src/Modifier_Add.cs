/// <summary>
/// Adds a number to the value.
/// </summary>
public class Modifier_Add : Modifier
{
    public float AddNumber { get; set; }

    public Modifier_Add(ModifierType type, BattleObject owner, float value) : base(type, owner)
    {
        AddNumber = value;
    }

    public override float Modify(float value)
    {
        return value + AddNumber;
    }
}
