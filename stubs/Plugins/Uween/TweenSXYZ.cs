// Stand-in for Uween's TweenSXYZ, tweening transform.localScale (Uween tween library plug-in).
using UnityEngine;

namespace Uween
{
    public class TweenSXYZ : TweenVec3
    {
        public static TweenSXYZ Add(GameObject g, float duration, Vector3 to)
        {
            return Add<TweenSXYZ>(g, duration, to);
        }

        public override Vector3 value
        {
            get { return transform.localScale; }
            set { transform.localScale = value; }
        }
    }
}
