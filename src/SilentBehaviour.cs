using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The base of the battle's presentation overlays. Their silent event handlers only queue the
/// event with AddEvent; once a frame, after the battle's own step of that frame, the queued events
/// are played in the order they were raised.
/// </summary>
public class SilentBehaviour : MonoBehaviour
{
    private Queue<SilenctEventParam> m_events = new Queue<SilenctEventParam>();

    protected void AddEvent(SilenctEventParam eventParam)
    {
        m_events.Enqueue(eventParam);
    }

    /// <summary>
    /// The overlays come after the battle's root in the scene, so this runs after its Update.
    /// Events raised while these play wait for the next frame.
    /// </summary>
    void Update()
    {
        int count = m_events.Count;
        for (int i = 0; i < count; ++i)
        {
            SilenctEventParam eventParam = m_events.Dequeue();
            eventParam.m_callback(eventParam);
        }
    }
}
