// Stand-in for Uween's TweenRZ, tweening the z rotation (transform.localEulerAngles.z, degrees) (Uween tween library plug-in).
using UnityEngine;

namespace Uween
{
    public class TweenRZ : TweenVec1
    {
        public static TweenRZ Add(GameObject g, float duration, float to)
        {
            return Add<TweenRZ>(g, duration, to);
        }

        public override float value
        {
            get { return transform.localEulerAngles.z; }
            set
            {
                Vector3 e = transform.localEulerAngles;
                e.z = value;
                transform.localEulerAngles = e;
            }
        }
    }
}
