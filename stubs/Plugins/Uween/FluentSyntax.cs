// Stand-in for Uween's FluentSyntax extension methods (Then, Delay, From, By) (Uween tween library plug-in).
using UnityEngine;

namespace Uween
{
    public static class FluentSyntax
    {
        /// <summary>Calls the callback once when the tween has reached its end.</summary>
        public static T Then<T>(this T tween, Callback callback) where T : Tween
        {
            tween.AddCallback(callback);
            return tween;
        }

        /// <summary>Waits the given seconds before the motion begins.</summary>
        public static T Delay<T>(this T tween, float delayTime) where T : Tween
        {
            tween.SetDelay(delayTime);
            return tween;
        }

        /// <summary>Starts the motion from the given value (applied at once) instead of the current one.</summary>
        public static T From<T>(this T tween, float from) where T : Tween
        {
            tween.SetFrom(from);
            return tween;
        }

        public static T From<T>(this T tween, Vector2 from) where T : Tween
        {
            tween.SetFrom(from);
            return tween;
        }

        public static T From<T>(this T tween, Vector3 from) where T : Tween
        {
            tween.SetFrom(from);
            return tween;
        }

        /// <summary>Treats the target value as an offset from the start value.</summary>
        public static T By<T>(this T tween) where T : Tween
        {
            tween.SetRelative();
            return tween;
        }
    }
}
