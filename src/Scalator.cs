/*
 * Animates a uniform scale on a GameObject as a coroutine run by a Scalator component on that
 * object, reusing one component per object. Begin stops the component's running scale, if any, and
 * starts the new one.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Scales an object evenly from one size to another over a time.
/// </summary>
public class Scalator : MonoBehaviour
{
        Coroutine m_routine;

        public static Scalator Begin(GameObject go, float from, float to, float duration)
        {
                Scalator scalator = go.GetComponent<Scalator>();
                if(scalator == null)
                        scalator = go.AddComponent<Scalator>();
                // Stopping the previous coroutine first means a second Begin on the same object
                // replaces the running scale rather than fighting it each frame.
                scalator.StopCoroutine(scalator.m_routine);
                scalator.m_routine = scalator.StartCoroutine(scalator.Run(from, to, duration));
                return scalator;
        }

        IEnumerator Run(float from, float to, float duration)
        {
                float elapsed = 0f;
                transform.localScale = Vector3.one * from;
                // A duration of zero or less skips the loop and jumps straight to the final size.
                // Example: 1 to 2 over 0.5 s gives scale 1.5 at 0.25 s.
                while(elapsed < duration)
                {
                        yield return null;
                        elapsed += Time.deltaTime;
                        transform.localScale = Vector3.one * Mathf.Lerp(from, to, elapsed / duration);
                }
                // The last step can stop short of the end, so the exact target size is set here.
                transform.localScale = Vector3.one * to;
        }
}
