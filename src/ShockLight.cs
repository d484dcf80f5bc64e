/// <summary>
/// ShockLight is a sorcery that adds no behaviour to Sorcery.
/// </summary>
public class ShockLight : Sorcery
{
    public ShockLight() : base()
    {
    }
}
