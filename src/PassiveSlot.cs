/// <summary>
/// Where a caster passive, or the jewelry that grants it, is equipped. NULL means it cannot be
/// equipped, and DB_Passive builds no passive for it.
/// </summary>
public enum PassiveSlot
{
    NULL,
    PS_Medal,
}
