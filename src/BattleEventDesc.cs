using System.Collections.Generic;

/// <summary>
/// Base of the event descriptions. Listeners that change or stop an event record themselves as
/// affecters, so the presentation can tell who did it.
/// </summary>
public class BattleEventDesc
{
    public List<KeyValuePair<BattleObject, Response>> m_affecters = new List<KeyValuePair<BattleObject, Response>>();

    public void AddAffecter(BattleObject affecter, Response response)
    {
        m_affecters.Add(new KeyValuePair<BattleObject, Response>(affecter, response));
    }
}
