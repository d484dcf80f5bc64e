/// <summary>
/// Regenerate working on a permanent on the ground.
/// </summary>
public class Regenerate : CardPassive
{
    public Regenerate(Card card)
        : base(card, CardAbility.CA_Regenerate)
    {
    }
}
