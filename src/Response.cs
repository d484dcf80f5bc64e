using System;

/// <summary>
/// The result of a battle action or an event listener. R_OK is 0 and every failure kind is a bit,
/// so listener results are OR-ed together.
/// </summary>
[Flags]
public enum Response
{
    R_OK = 0,
    R_FAILED = 1,
    R_UNAVAILABLE = 2,
    R_CantBeSacrificed = 4,
    R_INTERRUPTTED = 8,
}
