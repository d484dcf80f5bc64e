/// <summary>
/// Changes the value by a fraction of itself: 1 doubles it, -0.5 halves it.
/// </summary>
public class Modifier_AddPercentage : Modifier
{
    public float Percentage { get; set; }

    public Modifier_AddPercentage(ModifierType type, BattleObject owner, float percentage) : base(type, owner)
    {
        Percentage = percentage;
    }

    public override bool IsMultiplying()
    {
        return true;
    }

    public override float Modify(float value)
    {
        return value * (1f + Percentage);
    }
}
