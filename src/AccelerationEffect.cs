/*
 * Defines an Effect subtype whose constructor passes its source and parent battle objects straight
 * to the base Effect.
 */
using System.Linq.Expressions;
using UnityEngine;

public class AccelerationEffect : Effect
{
    public AccelerationEffect(BattleObject source, BattleObject parent) : base(source,parent)
    {

    }
    protected override void EffectOnImpl(BattleObject attachedTarget)
    {
    }

    protected override void EffectOffImpl(BattleObject attachedTarget)
    {
    }
}
