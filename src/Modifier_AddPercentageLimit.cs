/// <summary>
/// Changes the value by a fraction of itself without letting it cross zero (a cost never turns
/// negative).
/// </summary>
public class Modifier_AddPercentageLimit : Modifier
{
    public float Percentage { get; set; }

    public Modifier_AddPercentageLimit(ModifierType type, BattleObject owner, float percentage) : base(type, owner)
    {
        Percentage = percentage;
    }

    public override bool IsMultiplying()
    {
        return true;
    }

    public override float Modify(float value)
    {
        float result = value * (1f + Percentage);
        if (value >= 0)
        {
            return Utils.Max(result, 0);
        }
        return Utils.Min(result, 0);
    }
}
