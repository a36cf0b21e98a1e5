// Stand-in for Uween's TweenX, tweening transform.localPosition.x (Uween tween library plug-in).
using UnityEngine;

namespace Uween
{
    public class TweenX : TweenVec1
    {
        public static TweenX Add(GameObject g, float duration, float to)
        {
            return Add<TweenX>(g, duration, to);
        }

        public override float value
        {
            get { return transform.localPosition.x; }
            set
            {
                Vector3 p = transform.localPosition;
                p.x = value;
                transform.localPosition = p;
            }
        }
    }
}
