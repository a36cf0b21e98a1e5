// Stand-in for Uween's TweenVec1/TweenVec2/TweenVec3 value tweens (Uween tween library plug-in).
using UnityEngine;

namespace Uween
{
    /// <summary>Tweens one float <see cref="value"/> from its start value to a target.</summary>
    public abstract class TweenVec1 : Tween
    {
        protected float from;
        protected float to;
        bool relative;
        bool hasFrom;
        float target;

        public abstract float value { get; set; }

        public static T Add<T>(GameObject g, float duration, float to) where T : TweenVec1
        {
            T tween = Get<T>(g, duration);
            tween.to = to;
            tween.target = to;
            return tween;
        }

        internal override void OnRestart()
        {
            relative = false;
            hasFrom = false;
        }

        internal override void SetFrom(float start)
        {
            from = start;
            hasFrom = true;
            value = start;
        }

        internal override void SetRelative()
        {
            relative = true;
        }

        // Without From, the motion starts from the value the object has when it begins (after the delay).
        internal override void OnBegin()
        {
            if (!hasFrom)
            {
                from = value;
            }
            to = relative ? from + target : target;
        }

        protected override void UpdateValue(float f)
        {
            value = f == 1f ? to : from + (to - from) * f;
        }
    }

    /// <summary>Tweens one Vector2 <see cref="value"/> from its start value to a target.</summary>
    public abstract class TweenVec2 : Tween
    {
        protected Vector2 from;
        protected Vector2 to;
        bool relative;
        bool hasFrom;
        Vector2 target;

        public abstract Vector2 value { get; set; }

        public static T Add<T>(GameObject g, float duration, Vector2 to) where T : TweenVec2
        {
            T tween = Get<T>(g, duration);
            tween.to = to;
            tween.target = to;
            return tween;
        }

        internal override void OnRestart()
        {
            relative = false;
            hasFrom = false;
        }

        internal override void SetFrom(float start)
        {
            SetFrom(new Vector2(start, start));
        }

        internal override void SetFrom(Vector2 start)
        {
            from = start;
            hasFrom = true;
            value = start;
        }

        internal override void SetFrom(Vector3 start)
        {
            SetFrom(new Vector2(start.x, start.y));
        }

        internal override void SetRelative()
        {
            relative = true;
        }

        // Without From, the motion starts from the value the object has when it begins (after the delay).
        internal override void OnBegin()
        {
            if (!hasFrom)
            {
                from = value;
            }
            to = relative ? from + target : target;
        }

        protected override void UpdateValue(float f)
        {
            value = f == 1f ? to : new Vector2(from.x + (to.x - from.x) * f, from.y + (to.y - from.y) * f);
        }
    }

    /// <summary>Tweens one Vector3 <see cref="value"/> from its start value to a target.</summary>
    public abstract class TweenVec3 : Tween
    {
        protected Vector3 from;
        protected Vector3 to;
        bool relative;
        bool hasFrom;
        Vector3 target;

        public abstract Vector3 value { get; set; }

        public static T Add<T>(GameObject g, float duration, Vector3 to) where T : TweenVec3
        {
            T tween = Get<T>(g, duration);
            tween.to = to;
            tween.target = to;
            return tween;
        }

        internal override void OnRestart()
        {
            relative = false;
            hasFrom = false;
        }

        internal override void SetFrom(float start)
        {
            SetFrom(new Vector3(start, start, start));
        }

        internal override void SetFrom(Vector3 start)
        {
            from = start;
            hasFrom = true;
            value = start;
        }

        internal override void SetFrom(Vector2 start)
        {
            SetFrom(new Vector3(start.x, start.y, value.z));
        }

        internal override void SetRelative()
        {
            relative = true;
        }

        // Without From, the motion starts from the value the object has when it begins (after the delay).
        internal override void OnBegin()
        {
            if (!hasFrom)
            {
                from = value;
            }
            to = relative ? from + target : target;
        }

        protected override void UpdateValue(float f)
        {
            value = f == 1f
                ? to
                : new Vector3(from.x + (to.x - from.x) * f, from.y + (to.y - from.y) * f, from.z + (to.z - from.z) * f);
        }
    }
}
