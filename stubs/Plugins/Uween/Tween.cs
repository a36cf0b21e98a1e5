// Stand-in for Uween's Tween base class and Callback delegate (Uween tween library plug-in).
using System;
using UnityEngine;

namespace Uween
{
    public delegate void Callback();

    /// <summary>
    /// Base of every Uween tween: a component on the tweened object that advances its value each frame
    /// by Time.deltaTime, after an optional delay, through an easing curve, and calls its Then callbacks
    /// once when it reaches the end. A finished tween disables itself; Get reuses and restarts it.
    /// </summary>
    public abstract class Tween : MonoBehaviour
    {
        float durationValue;
        float delayValue;
        float elapsed;
        bool started;
        bool finished;
        Callback onComplete;
        internal Func<float, float> easing = Easings.Linear;

        /// <summary>Gets the component T on g (adding it when absent), restarted with the given duration.</summary>
        public static T Get<T>(GameObject g, float duration) where T : Tween
        {
            T tween = g.GetComponent<T>();
            if (tween == null)
            {
                tween = g.AddComponent<T>();
            }
            tween.Restart(duration);
            return tween;
        }

        void Restart(float newDuration)
        {
            durationValue = newDuration < 0f ? 0f : newDuration;
            delayValue = 0f;
            elapsed = 0f;
            started = false;
            finished = false;
            onComplete = null;
            easing = Easings.Linear;
            OnRestart();
            enabled = true;
        }

        internal void SetDelay(float delay)
        {
            delayValue = delay < 0f ? 0f : delay;
        }

        internal void AddCallback(Callback callback)
        {
            if (callback != null)
            {
                onComplete += callback;
            }
        }

        /// <summary>Called when Get restarts the tween; value tweens capture their start value here.</summary>
        internal virtual void OnRestart()
        {
        }

        /// <summary>Called on the first frame of the motion (after the delay).</summary>
        internal virtual void OnBegin()
        {
        }

        internal virtual void SetFrom(float from)
        {
            throw new InvalidOperationException(GetType().Name + " does not take a float start value");
        }

        internal virtual void SetFrom(Vector2 from)
        {
            throw new InvalidOperationException(GetType().Name + " does not take a Vector2 start value");
        }

        internal virtual void SetFrom(Vector3 from)
        {
            throw new InvalidOperationException(GetType().Name + " does not take a Vector3 start value");
        }

        internal virtual void SetRelative()
        {
            throw new InvalidOperationException(GetType().Name + " has no target value to make relative");
        }

        /// <summary>Applies the eased progress (0 at the start, 1 at the end) to the tweened value.</summary>
        protected virtual void UpdateValue(float f)
        {
        }

        protected virtual void Update()
        {
            if (finished)
            {
                return;
            }
            elapsed += Time.deltaTime;
            if (elapsed < delayValue)
            {
                return;
            }
            if (!started)
            {
                started = true;
                OnBegin();
            }
            float t = durationValue <= 0f ? 1f : Mathf.Clamp01((elapsed - delayValue) / durationValue);
            UpdateValue(t >= 1f ? 1f : easing(t));
            if (t >= 1f)
            {
                Finish();
            }
        }

        void Finish()
        {
            finished = true;
            enabled = false;
            Callback callback = onComplete;
            onComplete = null;
            if (callback != null)
            {
                callback();
            }
        }
    }
}
