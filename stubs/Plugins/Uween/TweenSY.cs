// Stand-in for Uween's TweenSY, tweening transform.localScale.y (Uween tween library plug-in).
using UnityEngine;

namespace Uween
{
    public class TweenSY : TweenVec1
    {
        public static TweenSY Add(GameObject g, float duration, float to)
        {
            return Add<TweenSY>(g, duration, to);
        }

        public override float value
        {
            get { return transform.localScale.y; }
            set
            {
                Vector3 s = transform.localScale;
                s.y = value;
                transform.localScale = s;
            }
        }
    }
}
