/*
 * Adds animated show and close to a PlainView, choosing the animation from TweenTypeValue each
 * time Show or Close runs. Show calls base.Show first so the object is visible while it animates
 * in, then calls OnFinishShowTween once the animation ends. Close animates out first and calls
 * base.Close only when the tween finishes. Scale tweens animate x and y scale through TweenSXY,
 * and slide tweens move the local position between an off-screen point and the origin through
 * TweenUtil.MoveTo.
 */
using System;
using GameKit;
using Uween;
using UnityEngine;

public class TweenView : PlainView
{
    /// <summary>
    /// Offsets of 700 units from the origin along one axis, used as the start of a slide-in and the
    /// end of a slide-out.
    /// </summary>
    public class OffScreenPoint
    {
        public static Vector3 Left   = new Vector3(-700.0f, 0.0f);
        public static Vector3 Right  = new Vector3( 700.0f, 0.0f);
        public static Vector3 Top    = new Vector3(0.0f,  700.0f);
        public static Vector3 Bottom = new Vector3(0.0f, -700.0f);
    }

    public enum TweenType
    {
        None,
        Scale,
        EaseOutBackScale,
        SlideInFromLeft,
        SlideInFromRight,
        SlideInFromTop,
        SlideInFromBottom,
    }

    /// <summary>
    /// Any value outside the listed ones falls back to no animation.
    /// </summary>
    public TweenType TweenTypeValue;
    /// <summary>
    /// Called when the show animation completes, or right after base.Show when there is no
    /// animation; Close never calls it.
    /// </summary>
    public Action OnFinishShowTween { get; set; }

    public override void Show()
    {
        switch (TweenTypeValue) {
            case TweenType.Scale:
                ShowWithScaleTween();
                break;
            case TweenType.EaseOutBackScale:
                ShowWithEaseOutBackScaleTween();
                break;
            case TweenType.SlideInFromLeft:
                ShowWithSlideInTween(OffScreenPoint.Left);
                break;
            case TweenType.SlideInFromRight:
                ShowWithSlideInTween(OffScreenPoint.Right);
                break;
            case TweenType.SlideInFromTop:
                ShowWithSlideInTween(OffScreenPoint.Top);
                break;
            case TweenType.SlideInFromBottom:
                ShowWithSlideInTween(OffScreenPoint.Bottom);
                break;
            case TweenType.None:
            default:
                ShowWithNoTween ();
                break;
        }
    }
    public override void Close()
    {
        switch (TweenTypeValue) {
            case TweenType.Scale:
                CloseWithScaleTween();
                break;
            case TweenType.EaseOutBackScale:
                CloseWithEaseOutBackScaleTween();
                break;
            case TweenType.SlideInFromLeft:
                CloseWithSlideInTween(OffScreenPoint.Left);
                break;
            case TweenType.SlideInFromRight:
                CloseWithSlideInTween(OffScreenPoint.Right);
                break;
            case TweenType.SlideInFromTop:
                CloseWithSlideInTween(OffScreenPoint.Top);
                break;
            case TweenType.SlideInFromBottom:
                CloseWithSlideInTween(OffScreenPoint.Bottom);
                break;
            case TweenType.None:
            default:
                CloseWithNoTween ();
                break;
        }
    }

    private void ShowWithNoTween()
    {
        base.Show ();
        if (OnFinishShowTween != null) {
            OnFinishShowTween ();
        }
    }

    private void CloseWithNoTween()
    {
        base.Close ();
    }

    private void ShowWithEaseOutBackScaleTween()
    {
        base.Show ();
        // Scale grows from 0.2 to 1.0 over 0.2 seconds on an overshooting ease-out-back curve.
        TweenSXY.Add (gameObject, 0.2f, 1.0f).From (0.2f)
            .EaseOutBack ()
            .Then (() => {
                if (OnFinishShowTween != null) {
                    OnFinishShowTween ();
                }
            });
    }

    private void CloseWithEaseOutBackScaleTween()
    {
        TweenSXY.Add (gameObject, 0.2f, 0.0f)
            .Then (() => {
                base.Close ();
            });
    }

    private void ShowWithScaleTween()
    {
        base.Show ();
        // Two stages: scale goes from 0.1 to 1.1 over 0.15 seconds, then settles to 1.0 over 0.05
        // seconds, giving a small pop; the callback waits for the second stage.
        TweenSXY.Add (gameObject, 0.15f, 1.1f).From (0.1f)
            .Then (() => {
                TweenSXY.Add (gameObject, 0.05f, 1.0f)
                    .Then (() => {
                        if (OnFinishShowTween != null) {
                            OnFinishShowTween ();
                        }
                    });
            });
    }

    private void CloseWithScaleTween()
    {
        // Shrinks to zero over 0.15 seconds, so the view stays open while it animates out.
        TweenSXY.Add (gameObject, 0.15f, 0.0f)
            .Then (() => {
                base.Close ();
            });
    }

    private void ShowWithSlideInTween(Vector3 from)
    {
        base.Show ();
        // Jumps to the off-screen point before moving, so the slide starts there wherever the view
        // was left.
        gameObject.transform.localPosition = from;
        TweenUtil.MoveTo (gameObject, Vector3.zero, 0.3f, iTween.EaseType.easeOutQuint, () => {
            if (OnFinishShowTween != null) {
                OnFinishShowTween ();
            }
        });
    }

    private void CloseWithSlideInTween(Vector3 to)
    {
        // Slides back out over 0.3 seconds to the same off-screen point the matching show used,
        // and closes only on arrival.
        TweenUtil.MoveTo (gameObject, to, 0.3f, iTween.EaseType.easeOutQuint, () => {
            base.Close ();
        });
    }
}
