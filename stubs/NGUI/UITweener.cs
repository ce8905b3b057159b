// Stand-in for the NGUI UI library: a plain replacement so the game's code runs outside Unity.
// Tweens run in Update with Time.deltaTime while enabled, as in NGUI.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves a value from its start to its end over duration seconds, after delay seconds counted from
/// its first Update. The factor goes from 0 to 1 forward, or from 1 to 0 in reverse. A Once tween
/// sets its end value on its last frame, disables itself and then runs onFinished; Loop starts over
/// and PingPong turns back at each end.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    /// <summary>
    /// The tween whose onFinished is running.
    /// </summary>
    public static UITweener current;

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay = 0f;
    public float duration = 1f;

    [NonSerialized] public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mStarted = false;
    float mStartTime = 0f;
    float mDuration = 0f;
    float mAmountPerDelta = 1000f;
    float mFactor = 0f;

    /// <summary>
    /// How far the factor moves per second: 1 / duration, negative in reverse.
    /// </summary>
    public float amountPerDelta
    {
        get
        {
            if (mDuration != duration)
            {
                mDuration = duration;
                float amount = (duration > 0f) ? 1f / duration : 1000f;
                mAmountPerDelta = (mAmountPerDelta < 0f) ? -amount : amount;
            }
            return mAmountPerDelta;
        }
    }

    protected void Update()
    {
        float delta = Time.deltaTime;
        float time = Time.time;

        // The first frame only starts the clock: the factor moves from the next one.
        if (!mStarted)
        {
            delta = 0f;
            mStarted = true;
            mStartTime = time + delay;
        }
        if (time < mStartTime)
        {
            return;
        }

        mFactor += amountPerDelta * delta;

        if (style == Style.Loop)
        {
            if (mFactor > 1f)
            {
                mFactor -= (float)Math.Floor(mFactor);
            }
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - (float)Math.Floor(mFactor));
                mAmountPerDelta = -mAmountPerDelta;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= (float)Math.Floor(mFactor);
                mAmountPerDelta = -mAmountPerDelta;
            }
        }

        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;

            UITweener before = current;
            current = this;
            EventDelegate.Execute(onFinished);
            current = before;
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    /// <summary>
    /// Sets the value at that factor, eased by method.
    /// </summary>
    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        const float halfPi = (float)(Math.PI * 0.5);
        const float twoPi = (float)(Math.PI * 2.0);
        if (method == Method.EaseIn)
        {
            val = 1f - (float)Math.Sin(halfPi * (1f - val));
        }
        else if (method == Method.EaseOut)
        {
            val = (float)Math.Sin(halfPi * val);
        }
        else if (method == Method.EaseInOut)
        {
            val = val - (float)Math.Sin(val * twoPi) / twoPi;
        }
        OnUpdate(val, isFinished);
    }

    public void PlayForward()
    {
        Play(true);
    }

    /// <summary>
    /// Sets the direction and enables the tween; a disabled tween counts its delay again. The value
    /// of the present factor is set at once.
    /// </summary>
    public void Play(bool forward)
    {
        float amount = Mathf.Abs(amountPerDelta);
        mAmountPerDelta = forward ? amount : -amount;
        if (!enabled)
        {
            enabled = true;
            mStarted = false;
        }
        Update();
    }

    /// <summary>
    /// Goes back to the start of the current direction and sets that value; the delay is counted
    /// again.
    /// </summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = (amountPerDelta < 0f) ? 1f : 0f;
        Sample(mFactor, false);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>
    /// The T on the object (added when missing), set to run forward once over duration from the
    /// start.
    /// </summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        UITweener tween = comp;
        tween.mStarted = false;
        tween.duration = duration;
        tween.mFactor = 0f;
        tween.mAmountPerDelta = Mathf.Abs(tween.amountPerDelta);
        tween.style = Style.Once;
        tween.enabled = true;
        return comp;
    }
}

/// <summary>
/// Tweens the alpha of the widget or panel on its object.
/// </summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect mRect;

    /// <summary>
    /// An object with neither widget nor panel reads 1 and ignores sets.
    /// </summary>
    public float value
    {
        get
        {
            if (mRect == null)
            {
                mRect = GetComponent<UIRect>();
            }
            return mRect != null ? mRect.alpha : 1f;
        }
        set
        {
            if (mRect == null)
            {
                mRect = GetComponent<UIRect>();
            }
            if (mRect != null)
            {
                mRect.alpha = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from + (to - from) * factor;
    }

    /// <summary>
    /// Fades from the present alpha to alpha over duration; 0 or less sets it at once.
    /// </summary>
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

/// <summary>
/// Tweens the local position of its object.
/// </summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }

    /// <summary>
    /// Moves from the present local position to pos over duration; 0 or less sets it at once.
    /// </summary>
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
        comp.from = comp.value;
        comp.to = pos;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
