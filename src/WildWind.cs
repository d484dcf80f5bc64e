/// <summary>
/// WildWind is a sorcery that shuffles the library, ground and pile of every living caster and then
/// runs the default attack.
/// </summary>
public class WildWind : Sorcery
{
    public WildWind() : base()
    {
    }

    protected override void CastImpl()
    {
        foreach (Caster caster in Macro.TraverseCaster(GetHandler(), GetCaster()))
        {
            if (caster.m_dead)
            {
                continue;
            }

            // Dead casters keep their card order, and all three places of each living caster are
            // shuffled.
            caster.m_library.Shuffle();
            caster.m_ground.Shuffle();
            caster.m_pile.Shuffle();
        }

        base.CastImpl();
    }
}
