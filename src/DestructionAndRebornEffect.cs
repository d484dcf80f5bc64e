/// <summary>
/// Reborn: like the life circle, the caster holding it recovers the given amount more action.
/// </summary>
public class DestructionAndRebornEffect : CircleOfLifeEffect
{
    public DestructionAndRebornEffect(BattleObject source, float amount) : base(source, amount)
    {
    }
}
