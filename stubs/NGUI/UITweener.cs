// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenScale, AnimationOrTween.Direction), run in simulated time.
using System.Collections.Generic;
using UnityEngine;

namespace AnimationOrTween
{
    public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
}

public abstract class UITweener : MonoBehaviour
{
    static readonly HashSet<UITweener> s_playing = new HashSet<UITweener>();

    static UITweener()
    {
        EngineHost.BusyChecks.Add(() =>
        {
            s_playing.RemoveWhere(t => t == null || !t.isActiveAndEnabled);
            return s_playing.Count > 0;
        });
    }

    public float duration = 1f;
    public float delay;
    public GameObject eventReceiver;
    public string callWhenFinished;

    float m_factor;
    float m_amountPerDelta = 1f;
    float m_delayLeft;

    public float tweenFactor { get { return m_factor; } set { m_factor = Mathf.Clamp01(value); } }

    public AnimationOrTween.Direction direction
    {
        get { return m_amountPerDelta < 0f ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward; }
    }

    // Plays from the current factor towards 1 (forward) or 0; when done, calls callWhenFinished(this) on eventReceiver.
    public void Play(bool forward)
    {
        // Here Play only sets the direction and the delay; NGUI's Play also runs one update at
        // once.
        m_amountPerDelta = forward ? 1f : -1f;
        m_delayLeft = delay;
        enabled = true;
        if (isActiveAndEnabled) s_playing.Add(this);
    }

    protected virtual void OnEnable() { s_playing.Add(this); }

    /// <summary>
    /// This stub runs once with a linear factor; it has no tween style or animation curve, which
    /// NGUI's UITweener uses for looping, ping-pong and easing.
    /// </summary>
    protected virtual void Update()
    {
        if (m_delayLeft > 0f) { m_delayLeft -= Time.deltaTime; return; }
        m_factor = duration > 0f ? Mathf.Clamp01(m_factor + m_amountPerDelta * Time.deltaTime / duration) : (m_amountPerDelta > 0f ? 1f : 0f);
        bool finished = m_amountPerDelta > 0f ? m_factor >= 1f : m_factor <= 0f;
        Sample(m_factor, finished);
        if (!finished) return;
        enabled = false;
        s_playing.Remove(this);
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this);
    }

    public void Sample(float factor, bool isFinished) { OnUpdate(factor, isFinished); }

    protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIRect r = GetComponent<UIRect>();
        if (r != null) r.alpha = Mathf.Lerp(from, to, factor);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished) { transform.localScale = Vector3.Lerp(from, to, factor); }
}
