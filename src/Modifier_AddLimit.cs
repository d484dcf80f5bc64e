/// <summary>
/// Adds a number to a signed value without letting it cross zero: on a damage (negative) amount it
/// reduces the damage but never turns it into a heal.
/// </summary>
public class Modifier_AddLimit : Modifier
{
    public float AddNumber { get; set; }

    public Modifier_AddLimit(ModifierType type, BattleObject owner, float value) : base(type, owner)
    {
        AddNumber = value;
    }

    public override float Modify(float value)
    {
        float result = value + AddNumber;
        if (value <= 0 && AddNumber > 0)
        {
            return Utils.Min(result, 0);
        }
        if (value >= 0 && AddNumber < 0)
        {
            return Utils.Max(result, 0);
        }
        return result;
    }
}
