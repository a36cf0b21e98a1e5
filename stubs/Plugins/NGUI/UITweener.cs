// Stand-in for NGUI's UITweener (NGUI plug-in): the base of tweens; moves a factor 0..1 over frames and calls back when done.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
        BounceIn,
        BounceOut,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    // The tween whose onFinished list is running.
    public static UITweener current;

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay = 0f;
    public float duration = 1f;

    // Run when a Once tween reaches its end.
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private bool mStarted;
    private float mDelayLeft;
    private float mAmountPerDelta = 1000f;
    private float mDuration;
    private float mFactor;

    // Factor change per second, signed by the direction.
    public float amountPerDelta
    {
        get
        {
            if (mDuration != duration)
            {
                mDuration = duration;
                float sign = mAmountPerDelta < 0f ? -1f : 1f;
                mAmountPerDelta = (duration > 0f ? Mathf.Abs(1f / duration) : 1000f) * sign;
            }
            return mAmountPerDelta;
        }
    }

    protected virtual void Update()
    {
        float delta = Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            if (mDelayLeft > 0f) return;
            delta = -mDelayLeft;
            mDelayLeft = 0f;
        }

        mFactor += amountPerDelta * delta;

        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
            else if (mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                mAmountPerDelta = -mAmountPerDelta;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= Mathf.Floor(mFactor);
                mAmountPerDelta = -mAmountPerDelta;
            }
        }

        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            if (current != this) Finish();
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    // Runs onFinished; callbacks added while it runs stay for next time, one-shot ones go.
    private void Finish()
    {
        UITweener before = current;
        current = this;
        try
        {
            List<EventDelegate> running = onFinished;
            onFinished = new List<EventDelegate>();
            EventDelegate.Execute(running);
            foreach (EventDelegate del in running)
            {
                if (del != null && !del.oneShot && !onFinished.Contains(del)) onFinished.Add(del);
            }
        }
        finally
        {
            current = before;
        }
    }

    // Shows the tween at the factor, eased by the method.
    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        switch (method)
        {
            case Method.EaseIn:
                val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
                break;
            case Method.EaseOut:
                val = Mathf.Sin(0.5f * Mathf.PI * val);
                break;
            case Method.EaseInOut:
                val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI);
                break;
            case Method.BounceIn:
                val = Bounce(val);
                break;
            case Method.BounceOut:
                val = 1f - Bounce(1f - val);
                break;
        }
        OnUpdate(val, isFinished);
    }

    private static float Bounce(float val)
    {
        if (val < 0.363636f) return 7.5685f * val * val;
        if (val < 0.727272f)
        {
            val -= 0.545454f;
            return 7.5625f * val * val + 0.75f;
        }
        if (val < 0.90909f)
        {
            val -= 0.818181f;
            return 7.5625f * val * val + 0.9375f;
        }
        val -= 0.9545454f;
        return 7.5625f * val * val + 0.984375f;
    }

    // Plays towards the end (forward) or the start, from where it is.
    public void Play(bool forward)
    {
        mAmountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward) mAmountPerDelta = -mAmountPerDelta;
        if (!enabled)
        {
            enabled = true;
            mStarted = false;
        }
        Update();
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    // Goes back to the start of the current direction and shows it.
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = amountPerDelta < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    // Sets the tweened value for the eased factor.
    protected abstract void OnUpdate(float factor, bool isFinished);

    // The object's tween of that type (added if missing), reset to run once over the duration.
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.duration = duration;
        comp.mDuration = duration;
        comp.delay = 0f;
        comp.mAmountPerDelta = duration > 0f ? Mathf.Abs(1f / duration) : 1000f;
        comp.style = Style.Once;
        comp.method = Method.Linear;
        comp.onFinished.Clear();
        comp.enabled = true;
        return comp;
    }
}
