/// <summary>
/// Sorcery is the base class for sorcery cards. By default a cast makes the card attack. After the
/// cast, the card goes to a random place in its library if the cast succeeded and the card has the
/// immortal ability, and to the pile otherwise.
/// </summary>
public abstract class Sorcery : Card
{
    public Sorcery() : base()
    {
    }

    public override void Initialize(PropertyField field)
    {
        base.Initialize(field);
    }

    /// <summary>
    /// An immortal card whose cast failed still goes to the pile.
    /// </summary>
    protected override Response ToPlaceAfterCast(Response response)
    {
        if (Macro.IsResponseOK(response) && (CalcAbility() & CardAbility.CA_Immortal) != 0)
        {
            return PlaceLibraryRandomly();
        }

        return PlacePile();
    }

    protected override void CastImpl()
    {
        Attack();
    }
}
