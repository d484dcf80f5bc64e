/*
 * Each member is its own bit, so one modifier's mask can hold several value kinds. AppliesTo
 * checks mask & type; a mask of MT_Card_CalcAttack | MT_Card_CalcCost (2 | 4 = 6) matches a cost
 * query because 6 & 4 = 4.
 */
using System;

/// <summary>
/// The values a modifier changes. A modifier's mask may hold several.
/// </summary>
[Flags]
public enum ModifierType
{
    /// <summary>
    /// An empty intersection between a mask and a query equals this value.
    /// </summary>
    MT_None = 0,
    MT_Card_CalcAbility = 1 << 0,
    MT_Card_CalcAttack = 1 << 1,
    MT_Card_CalcCost = 1 << 2,
    MT_Card_CalcValue = 1 << 3,
    MT_Card_CalcMaxLife = 1 << 4,
    MT_Card_CalcElement = 1 << 5,
    MT_Card_IsAvailable = 1 << 6,
    MT_Card_IsCastable = 1 << 7,
    MT_Card_IsCyclable = 1 << 8,
    MT_Card_CalcCastGainValue = 1 << 9,
    MT_Card_CalcCastCostValue = 1 << 10,
    MT_Card_CalcCycleGainValue = 1 << 11,
    MT_Card_CalcCycleCostValue = 1 << 12,
    MT_Card_CalcCyclePriority = 1 << 13,
    MT_Caster_ActionCost = 1 << 14,
    MT_Caster_ActionGain = 1 << 15,
    MT_Caster_DamageTaken = 1 << 16,
}
