/// <summary>
/// An action change of a caster.
/// </summary>
public class BattleEventDesc_ActionChange : BattleEventDesc_ChangeAmount
{
    public BattleEventDesc_ActionChange(float origAmount, float changeAmount, BattleObject source)
        : base(origAmount, changeAmount, source)
    {
    }
}
