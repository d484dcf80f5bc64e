/// <summary>
/// An effect or modifier attached to, or detached from, an object.
/// </summary>
public class BattleEventDesc_AttachObject : BattleEventDesc
{
    public BattleObject m_attachedObject;

    public BattleEventDesc_AttachObject(BattleObject attachedObject)
    {
        m_attachedObject = attachedObject;
    }
}
