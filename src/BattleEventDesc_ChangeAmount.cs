/// <summary>
/// A change of an amount: the value before, the signed change (Pre listeners may rewrite it) and its
/// source.
/// </summary>
public class BattleEventDesc_ChangeAmount : BattleEventDesc
{
    public float m_origAmount;
    public float m_currAmount;
    public BattleObject m_modder;

    public BattleEventDesc_ChangeAmount(float origAmount, float changeAmount, BattleObject source)
    {
        m_origAmount = origAmount;
        m_currAmount = changeAmount;
        m_modder = source;
    }
}
