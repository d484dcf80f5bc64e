/// <summary>
/// An enchantment whose whole behavior is carrying the CA_Absorb ability; its effect hooks do
/// nothing.
/// </summary>
public class EarthShield : Enchantment
{
    public EarthShield()
    {
        _SetAbility(CardAbility.CA_Absorb);
    }

    protected override void EffectOnImpl()
    {
    }

    protected override void EffectOffImpl()
    {
    }
}
