/// <summary>
/// Block working on a permanent on the ground (creature attacks on its caster apply it).
/// </summary>
public class Block : CardPassive
{
    public Block(Card card)
        : base(card, CardAbility.CA_Block)
    {
    }
}
