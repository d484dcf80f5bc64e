/// <summary>
/// Joins flags (abilities) into the value.
/// </summary>
public class Modifier_Join : Modifier
{
    public int JoinFlags { get; set; }

    public Modifier_Join(ModifierType type, BattleObject owner, int flags) : base(type, owner)
    {
        JoinFlags = flags;
    }

    public override float Modify(float value)
    {
        // The cast drops any fraction toward zero, so 5.7 becomes 5 before the flags are joined.
        return ModifyInt((int)value);
    }

    public override int ModifyInt(int value)
    {
        // OR only sets bits, so applying the modifier twice changes nothing: 0b011 | 0b100 gives
        // 0b111.
        return value | JoinFlags;
    }
}
