// Stand-in for Uween's TweenFillAmount, tweening the fill amount of the object's NGUI sprite (Uween tween library plug-in).
using UnityEngine;

namespace Uween
{
    /// <summary>Tweens UIBasicSprite.fillAmount of the sprite on the object.</summary>
    public class TweenFillAmount : TweenVec1
    {
        float ownAmount = 1f;

        public static TweenFillAmount Add(GameObject g, float duration, float to)
        {
            return Add<TweenFillAmount>(g, duration, to);
        }

        public override float value
        {
            get
            {
                UIBasicSprite sprite = GetComponent<UIBasicSprite>();
                return sprite != null ? sprite.fillAmount : ownAmount;
            }
            set
            {
                ownAmount = value;
                UIBasicSprite sprite = GetComponent<UIBasicSprite>();
                if (sprite != null)
                {
                    sprite.fillAmount = value;
                }
            }
        }
    }
}
