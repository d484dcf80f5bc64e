using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes an object around its origin, then puts it back and calls back. The swing is the
/// distance times a strength that goes from one value to the other over the time; the side
/// changes every interval seconds, along x when horizontal, else along y.
/// </summary>
public class Shaker : MonoBehaviour
{
        Coroutine m_routine;

        public static Shaker Begin(GameObject go, Vector3 origin, float fromStrength, float toStrength, float interval, float distance, bool horizontal, float duration, VoidDelegate onFinish)
        {
                Shaker shaker = go.GetComponent<Shaker>();
                if(shaker == null)
                        shaker = go.AddComponent<Shaker>();
                shaker.StopCoroutine(shaker.m_routine);
                shaker.m_routine = shaker.StartCoroutine(shaker.Run(origin, fromStrength, toStrength, interval, distance, horizontal, duration, onFinish));
                return shaker;
        }

        IEnumerator Run(Vector3 origin, float fromStrength, float toStrength, float interval, float distance, bool horizontal, float duration, VoidDelegate onFinish)
        {
                float elapsed = 0f;
                while(elapsed < duration)
                {
                        int swing = interval > 0f ? (int) (elapsed / interval) : 0;
                        float offset = (swing % 2 == 0 ? 1f : -1f) * distance * Mathf.Lerp(fromStrength, toStrength, elapsed / duration);
                        transform.localPosition = origin + (horizontal ? new Vector3(offset, 0f, 0f) : new Vector3(0f, offset, 0f));
                        yield return null;
                        elapsed += Time.deltaTime;
                }
                transform.localPosition = origin;
                if(onFinish != null)
                        onFinish();
        }
}
