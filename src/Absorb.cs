/// <summary>
/// Absorb working on a permanent on the ground (the caster's life pipeline applies it).
/// </summary>
public class Absorb : CardPassive
{
    public Absorb(Card card)
        : base(card, CardAbility.CA_Absorb)
    {
    }
}
