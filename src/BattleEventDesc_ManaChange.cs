/// <summary>
/// A mana change of a caster.
/// </summary>
public class BattleEventDesc_ManaChange : BattleEventDesc_ChangeAmount
{
    public BattleEventDesc_ManaChange(float origAmount, float changeAmount, BattleObject source)
        : base(origAmount, changeAmount, source)
    {
    }
}
