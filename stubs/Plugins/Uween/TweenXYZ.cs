// Stand-in for Uween's TweenXYZ, tweening transform.localPosition (Uween tween library plug-in).
using UnityEngine;

namespace Uween
{
    public class TweenXYZ : TweenVec3
    {
        public static TweenXYZ Add(GameObject g, float duration, Vector3 to)
        {
            return Add<TweenXYZ>(g, duration, to);
        }

        public override Vector3 value
        {
            get { return transform.localPosition; }
            set { transform.localPosition = value; }
        }
    }
}
