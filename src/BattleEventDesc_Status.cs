/// <summary>
/// A caster status set, changed or removed.
/// </summary>
public class BattleEventDesc_Status : BattleEventDesc
{
    public CasterStatus m_status;
    public int m_remainTurns;
    public BattleObject m_source;

    public BattleEventDesc_Status(CasterStatus status, int remainTurns, BattleObject source)
    {
        m_status = status;
        m_remainTurns = remainTurns;
        m_source = source;
    }
}
