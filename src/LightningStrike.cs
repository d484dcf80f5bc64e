/// <summary>
/// LightningStrike is a sorcery that adds no behaviour to Sorcery.
/// </summary>
public class LightningStrike : Sorcery
{
    public LightningStrike() : base()
    {
    }

}
