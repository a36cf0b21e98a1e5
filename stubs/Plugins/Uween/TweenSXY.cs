// Stand-in for Uween's TweenSXY, tweening transform.localScale x and y (Uween tween library plug-in).
using UnityEngine;

namespace Uween
{
    public class TweenSXY : TweenVec2
    {
        /// <summary>Scales x and y alike to the given value.</summary>
        public static TweenSXY Add(GameObject g, float duration, float to)
        {
            return Add<TweenSXY>(g, duration, new Vector2(to, to));
        }

        public override Vector2 value
        {
            get
            {
                Vector3 s = transform.localScale;
                return new Vector2(s.x, s.y);
            }
            set
            {
                Vector3 s = transform.localScale;
                s.x = value.x;
                s.y = value.y;
                transform.localScale = s;
            }
        }
    }
}
