/// <summary>
/// A battle event as a SilentBehaviour queues it: what the battle raised (invoker, description,
/// combined response, the listener's data) and the callback that plays it.
/// </summary>
public class SilenctEventParam
{
    public BattleObject m_invoker;
    public BattleEventDesc m_eventDesc;
    public Response m_response;
    public object m_data;
    public SilentEventDelegate m_callback;

    public SilenctEventParam(BattleObject invoker, BattleEventDesc eventDesc, Response response, object data, SilentEventDelegate callback)
    {
        m_invoker = invoker;
        m_eventDesc = eventDesc;
        m_response = response;
        m_data = data;
        m_callback = callback;
    }
}
