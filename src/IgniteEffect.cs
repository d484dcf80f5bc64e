using System.Collections.Generic;

/// <summary>
/// Ignite, on a permanent: at the start of every caster's turn it deals 50 damage to that
/// permanent. It goes out when the permanent leaves the ground.
/// </summary>
public class IgniteEffect : Effect
{
    public IgniteEffect(BattleObject source) : base(source)
    {
    }

    protected override void EffectOnImpl(BattleObject attachedTarget)
    {
        // One listener burns every permanent the effect holds.
        GetHandler().RegisterEvent(BattleEventType.BE_OnBeginTurn, this, Burn);
    }

    protected override void EffectOffImpl(BattleObject attachedTarget)
    {
        if (m_targets.Count == 1)
        {
            GetHandler().UnregisterEvent(BattleEventType.BE_OnBeginTurn, this);
        }
    }

    private Response Burn(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        foreach (BattleObject target in new List<BattleObject>(m_targets))
        {
            Card card = target as Card;
            if (card != null && OnGround(card))
            {
                card.ModLifeBy(this, -50f, NumericType.NT_Damage);
            }
            if (card == null || !OnGround(card))
            {
                DetachFromTarget(target);
            }
        }
        return Response.R_OK;
    }

    private static bool OnGround(Card card)
    {
        return card.GetPlace() != null && card.GetPlace().m_placeID == BattlePlace.BP_Ground;
    }
}
