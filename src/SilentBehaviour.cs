using System.Collections;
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
    private bool m_playing = false;

    protected void AddEvent(SilenctEventParam eventParam)
    {
        m_events.Enqueue(eventParam);
        // Started by the first event, so it runs after the battle's coroutine in every frame.
        if (!m_playing)
        {
            m_playing = true;
            StartCoroutine(PlayEvents());
        }
    }

    private IEnumerator PlayEvents()
    {
        while (true)
        {
            yield return null;
            // Cleared while playing: a callback that throws ends this routine, and the next event
            // starts a new one.
            m_playing = false;
            // Events raised while these play wait for the next frame.
            int count = m_events.Count;
            for (int i = 0; i < count; ++i)
            {
                SilenctEventParam eventParam = m_events.Dequeue();
                eventParam.m_callback(eventParam);
            }
            m_playing = true;
        }
    }
}
