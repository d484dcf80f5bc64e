/// <summary>
/// A modifier's per-object filter, called with the object whose value is computed.
/// </summary>
public delegate bool ModifierCheck(BattleObject target, ModifierType type);
