// Stand-in for Uween's TweenA, tweening the alpha of the object's NGUI rect (Uween tween library plug-in).
using UnityEngine;

namespace Uween
{
    /// <summary>Tweens the alpha of the UIRect (widget or panel) on the object.</summary>
    public class TweenA : TweenVec1
    {
        float ownAlpha = 1f;

        public static TweenA Add(GameObject g, float duration, float to)
        {
            return Add<TweenA>(g, duration, to);
        }

        public override float value
        {
            get
            {
                UIRect rect = GetComponent<UIRect>();
                return rect != null ? rect.alpha : ownAlpha;
            }
            set
            {
                ownAlpha = value;
                UIRect rect = GetComponent<UIRect>();
                if (rect != null)
                {
                    rect.alpha = value;
                }
            }
        }
    }
}
