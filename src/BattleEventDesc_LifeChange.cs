/// <summary>
/// A life change of a caster or a card; m_type tells damage, loss or gain.
/// </summary>
public class BattleEventDesc_LifeChange : BattleEventDesc_ChangeAmount
{
    public NumericType m_type;

    public BattleEventDesc_LifeChange(float origAmount, float changeAmount, BattleObject source, NumericType type)
        : base(origAmount, changeAmount, source)
    {
        m_type = type;
    }
}
