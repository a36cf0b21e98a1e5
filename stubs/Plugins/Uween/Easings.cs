// Stand-in for Uween's easing classes Linear, Quad, Cubic, Quint, Sine, Back (Uween tween library plug-in).
using System;
using UnityEngine;

namespace Uween
{
    /// <summary>Easing curves over the normalised progress p in [0, 1] (0 at the start, 1 at the end).</summary>
    internal static class Easings
    {
        const float BackOvershoot = 1.70158f;

        internal static readonly Func<float, float> Linear = p => p;
        internal static readonly Func<float, float> InQuad = p => p * p;
        internal static readonly Func<float, float> InCubic = p => p * p * p;
        internal static readonly Func<float, float> InQuint = p => p * p * p * p * p;
        internal static readonly Func<float, float> InSine = p => 1f - Mathf.Cos(p * Mathf.PI * 0.5f);
        internal static readonly Func<float, float> InBack = p => p * p * ((BackOvershoot + 1f) * p - BackOvershoot);

        /// <summary>The mirror curve: fast at the start, slow at the end.</summary>
        internal static Func<float, float> Out(Func<float, float> ease)
        {
            return p => 1f - ease(1f - p);
        }

        /// <summary>First half eased out, second half eased in.</summary>
        internal static Func<float, float> OutIn(Func<float, float> ease)
        {
            Func<float, float> easeOut = Out(ease);
            return p => p < 0.5f ? easeOut(p * 2f) * 0.5f : 0.5f + ease(p * 2f - 1f) * 0.5f;
        }

        internal static T Apply<T>(T tween, Func<float, float> ease) where T : Tween
        {
            tween.easing = ease;
            return tween;
        }
    }

    public static class Linear
    {
        public static T EaseLinear<T>(this T tween) where T : Tween
        {
            return Easings.Apply(tween, Easings.Linear);
        }
    }

    public static class Quad
    {
        static readonly Func<float, float> outCurve = Easings.Out(Easings.InQuad);

        public static T EaseInQuad<T>(this T tween) where T : Tween
        {
            return Easings.Apply(tween, Easings.InQuad);
        }

        public static T EaseOutQuad<T>(this T tween) where T : Tween
        {
            return Easings.Apply(tween, outCurve);
        }
    }

    public static class Cubic
    {
        static readonly Func<float, float> outCurve = Easings.Out(Easings.InCubic);

        public static T EaseInCubic<T>(this T tween) where T : Tween
        {
            return Easings.Apply(tween, Easings.InCubic);
        }

        public static T EaseOutCubic<T>(this T tween) where T : Tween
        {
            return Easings.Apply(tween, outCurve);
        }
    }

    /// <summary>
    /// This stub gives only the ease-out quintic curve, while Uween's Quint also has ease-in,
    /// in-out and out-in.
    /// </summary>
    public static class Quint
    {
        static readonly Func<float, float> outCurve = Easings.Out(Easings.InQuint);

        public static T EaseOutQuint<T>(this T tween) where T : Tween
        {
            return Easings.Apply(tween, outCurve);
        }
    }

    /// <summary>
    /// This stub gives only the ease-out and out-in sine curves, while Uween's Sine also has
    /// ease-in and in-out.
    /// </summary>
    public static class Sine
    {
        static readonly Func<float, float> outCurve = Easings.Out(Easings.InSine);
        static readonly Func<float, float> outInCurve = Easings.OutIn(Easings.InSine);

        public static T EaseOutSine<T>(this T tween) where T : Tween
        {
            return Easings.Apply(tween, outCurve);
        }

        public static T EaseOutInSine<T>(this T tween) where T : Tween
        {
            return Easings.Apply(tween, outInCurve);
        }
    }

    public static class Back
    {
        static readonly Func<float, float> outCurve = Easings.Out(Easings.InBack);

        public static T EaseInBack<T>(this T tween) where T : Tween
        {
            return Easings.Apply(tween, Easings.InBack);
        }

        public static T EaseOutBack<T>(this T tween) where T : Tween
        {
            return Easings.Apply(tween, outCurve);
        }
    }
}
