using System.Collections.Generic;

/// <summary>
/// The battle's event hub and its entry to the tree and the turn controller. Listeners may filter
/// by invoker (a caster filter also hears that caster's cards); their responses are OR-ed. Listeners
/// may register, unregister and fire events while an event is being dispatched. Silent listeners
/// (presentation) only observe the event and its combined response.
/// </summary>
public class BattleHandler
{
    private class Listener
    {
        public object m_owner;
        public EventHandler m_handler;
        public SilentEventHandler m_silentHandler;
        public BattleObject m_filter;
        public object m_data;
        public bool m_removed;
    }

    public Battle m_battle;
    public BattleController m_battleController;

    private Dictionary<BattleEventType, List<Listener>> m_listeners = new Dictionary<BattleEventType, List<Listener>>();
    private Dictionary<BattleEventType, List<Listener>> m_silentListeners = new Dictionary<BattleEventType, List<Listener>>();

    // Called whenever an object's shown numbers may have changed.
    public delegate void UIInvalidateDelegate(BattleObject battleObject);
    public UIInvalidateDelegate m_onInvalidateUI = null;

    public BattleHandler()
    {
        m_battle = new Battle(this);
        m_battleController = new BattleController(this);
    }

    public void RegisterEvent(BattleEventType type, BattleObject owner, EventHandler handler, BattleObject invoker = null, object data = null)
    {
        List<Listener> list = GetList(m_listeners, type);
        foreach (Listener l in list)
        {
            // Registering the same listener twice keeps one.
            if (!l.m_removed && l.m_owner == owner && l.m_filter == invoker && l.m_handler == handler)
            {
                return;
            }
        }
        Listener listener = new Listener();
        listener.m_owner = owner;
        listener.m_handler = handler;
        listener.m_filter = invoker;
        listener.m_data = data;
        list.Add(listener);
    }

    /// <summary>
    /// Removes the owner's listeners of that type, for one invoker filter or, with null, for all.
    /// </summary>
    public void UnregisterEvent(BattleEventType type, BattleObject owner, BattleObject invoker = null)
    {
        Unregister(m_listeners, type, owner, invoker);
    }

    public void RegisterSilentEvent(BattleEventType type, object owner, SilentEventHandler handler, BattleObject invoker = null, object data = null)
    {
        Listener listener = new Listener();
        listener.m_owner = owner;
        listener.m_silentHandler = handler;
        listener.m_filter = invoker;
        listener.m_data = data;
        GetList(m_silentListeners, type).Add(listener);
    }

    public void UnregisterSilentEvent(BattleEventType type, object owner)
    {
        Unregister(m_silentListeners, type, owner, null);
    }

    public Response TriggerEvent(BattleEventType type, BattleObject invoker, BattleEventDesc desc)
    {
        Response response = Response.R_OK;
        List<Listener> list;
        if (m_listeners.TryGetValue(type, out list))
        {
            foreach (Listener l in list.ToArray())
            {
                if (!l.m_removed && Matches(l.m_filter, invoker))
                {
                    response |= l.m_handler(invoker, desc, l.m_data);
                }
            }
            list.RemoveAll(l => l.m_removed);
        }
        if (m_silentListeners.TryGetValue(type, out list))
        {
            foreach (Listener l in list.ToArray())
            {
                if (!l.m_removed && Matches(l.m_filter, invoker))
                {
                    l.m_silentHandler(invoker, desc, response, l.m_data);
                }
            }
        }
        return response;
    }

    public void InvalidateUI(BattleObject battleObject)
    {
        if (m_onInvalidateUI != null)
        {
            m_onInvalidateUI(battleObject);
        }
    }

    /// <summary>
    /// Creates a card of the given id for a caster as a summoned card and puts it on the caster's
    /// ground, where it becomes active.
    /// </summary>
    public Card SummonPermanent(Caster caster, int cardID, BattleObject source)
    {
        Card card = DB_Card.CreateCard(cardID);
        if (card == null)
        {
            return null;
        }
        card.m_summoned = true;
        caster.AddNewCard(card, caster.m_parallel);
        card.PlaceTo(caster.m_ground, source);
        return card;
    }

    /// <summary>
    /// Turns the given cards into the permanent cardID: each leaves the battle and a summoned card of
    /// that id takes its place on the same caster's ground.
    /// </summary>
    public void TransferPermanent(int cardID, List<Card> cards, BattleObject source)
    {
        foreach (Card card in cards)
        {
            Caster caster = card.GetCaster();
            if (caster == null)
            {
                continue;
            }
            card.ToNetherDirectly(source);
            SummonPermanent(caster, cardID, source);
        }
    }

    private static bool Matches(BattleObject filter, BattleObject invoker)
    {
        if (filter == null)
        {
            return true;
        }
        if (invoker == null)
        {
            return false;
        }
        if (invoker.IsUnder(filter))
        {
            return true;
        }
        // Effects and modifiers belong to their source's caster.
        return (filter is Caster) && invoker.GetCaster() == filter;
    }

    private static List<Listener> GetList(Dictionary<BattleEventType, List<Listener>> map, BattleEventType type)
    {
        List<Listener> list;
        if (!map.TryGetValue(type, out list))
        {
            list = new List<Listener>();
            map.Add(type, list);
        }
        return list;
    }

    private static void Unregister(Dictionary<BattleEventType, List<Listener>> map, BattleEventType type, object owner, BattleObject invoker)
    {
        List<Listener> list;
        if (!map.TryGetValue(type, out list))
        {
            return;
        }
        foreach (Listener l in list)
        {
            if (l.m_owner == owner && (invoker == null || l.m_filter == invoker))
            {
                l.m_removed = true;
            }
        }
    }
}
