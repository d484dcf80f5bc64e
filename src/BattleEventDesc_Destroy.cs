/// <summary>
/// An event caused by a source object (destroy, ritual reset or completion).
/// </summary>
public class BattleEventDesc_Destroy : BattleEventDesc
{
    public BattleObject m_source;

    public BattleEventDesc_Destroy(BattleObject source)
    {
        m_source = source;
    }
}
