// Stand-in for Uween's TweenSX, tweening transform.localScale.x (Uween tween library plug-in).
using UnityEngine;

namespace Uween
{
    public class TweenSX : TweenVec1
    {
        public static TweenSX Add(GameObject g, float duration, float to)
        {
            return Add<TweenSX>(g, duration, to);
        }

        public override float value
        {
            get { return transform.localScale.x; }
            set
            {
                Vector3 s = transform.localScale;
                s.x = value;
                transform.localScale = s;
            }
        }
    }
}
