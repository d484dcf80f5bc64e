/// <summary>
/// A card moving from one place to another; neither place is null.
/// </summary>
public class BattleEventDesc_PlaceChange : BattleEventDesc
{
    public Place m_origPlace;
    public Place m_finalPlace;
    public BattleObject m_source;

    public BattleEventDesc_PlaceChange(Place origPlace, Place finalPlace, BattleObject source)
    {
        m_origPlace = origPlace;
        m_finalPlace = finalPlace;
        m_source = source;
    }
}
