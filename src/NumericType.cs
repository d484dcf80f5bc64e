using System;

/// <summary>
/// The kind of a life change. Damage from an attack carries both NT_Damage and NT_Attack.
/// </summary>
[Flags]
public enum NumericType
{
    NT_None = 0,
    NT_Gain = 1,
    NT_Lose = 2,
    NT_Damage = 4,
    NT_Attack = 8,
}
