/*
 * Replaces the picture of a UI2DSprite over a timed transition. Begin reuses or adds the component
 * on the object, stops its running transition and starts Run. Each frame Run turns elapsed time
 * into a 0 to 1 progress, swaps the sprite once progress reaches half, and passes Apply a
 * visibility that falls from 1 to 0 and rises back to 1. After the loop it makes sure the swap
 * happened, restores full view and calls onFinish.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Swaps the picture of a UI2DSprite for another from the "Advert" folder: the old one goes
/// out in the first half of the time, the new one comes in in the second half, then it calls
/// back.
/// </summary>
public class ImageSwapper : MonoBehaviour
{
        public enum Style
        {
                Fade,
                ShrinkX,
                ShrinkY,
                Shrink
        }

        Coroutine m_routine;

        public static ImageSwapper Begin(GameObject imageObj, string imageName, Style style, float duration, VoidDelegate onFinish)
        {
                ImageSwapper swapper = imageObj.GetComponent<ImageSwapper>();
                if(swapper == null)
                        swapper = imageObj.AddComponent<ImageSwapper>();
                // Stopping the previous routine keeps two transitions from driving the same alpha
                // or scale at once.
                swapper.StopCoroutine(swapper.m_routine);
                swapper.m_routine = swapper.StartCoroutine(swapper.Run(imageName, style, duration, onFinish));
                return swapper;
        }

        IEnumerator Run(string imageName, Style style, float duration, VoidDelegate onFinish)
        {
                float elapsed = 0f;
                bool swapped = false;
                while(elapsed < duration)
                {
                        yield return null;
                        elapsed += Time.deltaTime;
                        // Clamped so a last frame past duration gives t = 1; e.g. t 0.25 gives
                        // shown 0.5, t 0.5 gives 0, t 0.75 gives 0.5 again.
                        float t = Mathf.Clamp01(elapsed / duration);
                        if(!swapped && t >= 0.5f)
                        {
                                swapped = true;
                                Swap(imageName);
                        }
                        // 1 when fully shown, 0 at the swap.
                        Apply(style, Mathf.Abs(1f - 2f * t));
                }
                // With a duration of zero or less the loop never runs, so the swap happens only
                // here.
                if(!swapped)
                        Swap(imageName);
                Apply(style, 1f);
                if(onFinish != null)
                        onFinish();
        }

        void Swap(string imageName)
        {
                GetComponent<UI2DSprite>().sprite2D = ExternalLoader.LoadSprite("Advert", imageName, 512, 512, ExternalLoader.ImageType.JPG);
        }

        void Apply(Style style, float shown)
        {
                // Fade changes only alpha and the shrink styles only scale, so whatever the other
                // style left behind stays.
                switch(style)
                {
                case Style.Fade:
                        GetComponent<UIWidget>().alpha = shown;
                        break;
                case Style.ShrinkX:
                        transform.localScale = new Vector3(shown, 1f, 1f);
                        break;
                case Style.ShrinkY:
                        transform.localScale = new Vector3(1f, shown, 1f);
                        break;
                case Style.Shrink:
                        transform.localScale = new Vector3(shown, shown, 1f);
                        break;
                }
        }
}
