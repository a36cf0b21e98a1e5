// Stand-in for Uween's TweenXY, tweening transform.localPosition x and y (Uween tween library plug-in).
using UnityEngine;

namespace Uween
{
    public class TweenXY : TweenVec2
    {
        public static TweenXY Add(GameObject g, float duration, Vector2 to)
        {
            return Add<TweenXY>(g, duration, to);
        }

        public override Vector2 value
        {
            get
            {
                Vector3 p = transform.localPosition;
                return new Vector2(p.x, p.y);
            }
            set
            {
                Vector3 p = transform.localPosition;
                p.x = value.x;
                p.y = value.y;
                transform.localPosition = p;
            }
        }
    }
}
