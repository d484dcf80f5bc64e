// Stand-in for Unity's Component, Behaviour and MonoBehaviour: scripts attached to a GameObject.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;
        internal bool m_awoken;
        internal bool m_started;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject == null ? null : m_gameObject.transform; } }
        public override string name { get { return m_gameObject == null ? "" : m_gameObject.name; } set { if (m_gameObject != null) m_gameObject.name = value; } }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (m_awoken && !m_destroyed && m_gameObject.activeInHierarchy)
                    Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return m_enabled && m_gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs the routine at once up to its first yield, then once a frame after Update.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (m_destroyed || !m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because " + Engine.PathOf(m_gameObject) + " is inactive");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            Engine.s_coroutines.Add(co);
            co.Advance();
            return co;
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.m_done = true; }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal double m_waitUntil = -1;
        internal Coroutine m_waitFor;
        internal bool m_done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_owner = owner; m_stack.Push(routine); }

        internal bool Ready { get { return !m_done && Engine.s_time >= m_waitUntil && (m_waitFor == null || m_waitFor.m_done); } }

        // Steps the innermost routine until it yields something to wait for.
        internal void Advance()
        {
            m_waitUntil = -1;
            m_waitFor = null;
            while (!m_done && m_stack.Count > 0)
            {
                IEnumerator top = m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Engine.Report(m_owner, "coroutine", e); m_done = true; return; }
                if (m_done) return;
                if (!more) { m_stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { m_stack.Push(nested); continue; }
                // Simulated time decides when a WaitForSeconds ends. Any other yielded value that
                // is not an enumerator or a Coroutine, null included, resumes on the next frame,
                // whereas Unity makes an AsyncOperation wait until it completes.
                if (y is WaitForSeconds w) m_waitUntil = Engine.s_time + Math.Max(w.m_seconds - 1e-6, Engine.Step * 0.5);
                else if (y is Coroutine c) m_waitFor = c;
                else m_waitUntil = Engine.s_time + Engine.Step * 0.5;
                return;
            }
            m_done = true;
        }
    }
}
