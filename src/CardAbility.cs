using System;

/// <summary>
/// Ability flags of a card (DB_Explanation): Immortal and Eternal return to the library after a
/// successful cast or cycle, Absorb takes half of its caster's damage, Block takes creature attacks,
/// Resilience resists destruction, Uncounterable is not stopped by traps.
/// </summary>
[Flags]
public enum CardAbility
{
    CA_None = 0,
    CA_Immortal = 1,
    CA_Eternal = 2,
    CA_Absorb = 4,
    CA_Block = 8,
    CA_Resilience = 16,
    CA_Unblockable = 32,
    CA_Uncounterable = 64,
    CA_Regenerate = 128,
}
