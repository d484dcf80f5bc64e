/*
 * Fades the UIWidget on a GameObject from one alpha to another over a duration, then runs an
 * optional callback. Begin keeps one Alphator per object and restarts its coroutine, so only the
 * latest fade drives the widget.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Fades an object's widget from one alpha to another over a time, then calls back.
/// </summary>
public class Alphator : MonoBehaviour
{
        Coroutine m_routine;

        public static Alphator Begin(GameObject go, float from, float to, float duration)
        {
                return Begin(go, from, to, duration, null);
        }

        public static Alphator Begin(GameObject go, float from, float to, float duration, VoidDelegate onFinish)
        {
                Alphator alphator = go.GetComponent<Alphator>();
                if(alphator == null)
                        alphator = go.AddComponent<Alphator>();
                // A new fade replaces the running one.
                alphator.StopCoroutine(alphator.m_routine);
                alphator.m_routine = alphator.StartCoroutine(alphator.Run(from, to, duration, onFinish));
                return alphator;
        }

        IEnumerator Run(float from, float to, float duration, VoidDelegate onFinish)
        {
                float elapsed = 0f;
                Apply(from);
                while(elapsed < duration)
                {
                        yield return null;
                        elapsed += Time.deltaTime;
                        // Mathf.Lerp clamps t to 0..1, so a frame that overshoots the duration
                        // still lands on the target; with duration 0 the loop is skipped and the
                        // target is set at once.
                        Apply(Mathf.Lerp(from, to, elapsed / duration));
                }
                Apply(to);
                if(onFinish != null)
                        onFinish();
        }

        void Apply(float alpha)
        {
                // Without a UIWidget nothing changes, but the fade still runs its course and calls
                // back.
                UIWidget widget = GetComponent<UIWidget>();
                if(widget != null)
                        widget.alpha = alpha;
        }
}
