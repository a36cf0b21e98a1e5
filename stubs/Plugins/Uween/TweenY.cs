// Stand-in for Uween's TweenY, tweening transform.localPosition.y (Uween tween library plug-in).
using UnityEngine;

namespace Uween
{
    public class TweenY : TweenVec1
    {
        public static TweenY Add(GameObject g, float duration, float to)
        {
            return Add<TweenY>(g, duration, to);
        }

        public override float value
        {
            get { return transform.localPosition.y; }
            set
            {
                Vector3 p = transform.localPosition;
                p.y = value;
                transform.localPosition = p;
            }
        }
    }
}
