/// <summary>
/// A passive ability of a caster, built by DB_Passive from the class its PassiveField names.
/// </summary>
public class CasterPassive
{
    public PassiveField m_field { get; private set; }

    public CasterPassive() { }

    public virtual void Initialize(PassiveField field)
    {
        m_field = field;
    }
}
