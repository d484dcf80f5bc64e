/*
 * Moves an object's local position from one point to another over a duration, with one
 * Translationer per object whose run each Begin call restarts.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Moves an object from one local position to another over a time.
/// </summary>
public class Translationer : MonoBehaviour
{
        Coroutine m_routine;

        public static Translationer Begin(GameObject go, Vector3 from, Vector3 to, float duration)
        {
                Translationer translationer = go.GetComponent<Translationer>();
                if(translationer == null)
                        translationer = go.AddComponent<Translationer>();
                // Stopping the earlier run first keeps two runs from setting the position in the
                // same frame.
                translationer.StopCoroutine(translationer.m_routine);
                translationer.m_routine = translationer.StartCoroutine(translationer.Run(from, to, duration));
                return translationer;
        }

        IEnumerator Run(Vector3 from, Vector3 to, float duration)
        {
                float elapsed = 0f;
                transform.localPosition = from;
                while(elapsed < duration)
                {
                        yield return null;
                        elapsed += Time.deltaTime;
                        // Lerp caps the fraction at 1, so with duration 2 and elapsed 2.1 the
                        // object rests at the end point.
                        transform.localPosition = Vector3.Lerp(from, to, elapsed / duration);
                }
                // With zero or negative duration the loop never runs, and this is the only move.
                transform.localPosition = to;
        }
}
