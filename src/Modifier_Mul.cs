/// <summary>
/// Multiplies the value.
/// </summary>
public class Modifier_Mul : Modifier
{
    public float MulNumber { get; set; }

    public Modifier_Mul(ModifierType type, BattleObject owner, float value) : base(type, owner)
    {
        MulNumber = value;
    }

    /// <summary>
    /// Reports that this modifier scales the value rather than shifting it.
    /// </summary>
    public override bool IsMultiplying()
    {
        return true;
    }

    public override float Modify(float value)
    {
        // A MulNumber of 0.5 turns 8 into 4; ModifyInt rounds the result with Utils.RoundToInt.
        return value * MulNumber;
    }
}
