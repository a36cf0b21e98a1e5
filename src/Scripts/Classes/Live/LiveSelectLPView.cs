/*
 * Three-button LP picker. A click, or ChangeSelected called with an LP type, resets all three
 * buttons to their normal sprites and sets the chosen one to its pushed sprite. It then calls
 * onSelectedLP with the matching type and refreshes each sprite's size. Initialize stores the
 * callback and registers the click handlers, so it must run before either path.
 */
using System;
using UnityEngine;

namespace GameKit
{
    public class LiveSelectLPView : MonoBehaviour
    {
        [SerializeField]
        private UIButton LP1Button;

        [SerializeField]
        private UIButton LP2Button;

        [SerializeField]
        private UIButton LP3Button;
        
        private Action<RaidLive.UseLPType> onSelectedLP;
        
        public void Initialize(Action<RaidLive.UseLPType> onSelectedLP)
        {
            this.onSelectedLP = onSelectedLP;
            
            // Each button's click routes to the private overload with that button, which decides
            // the LP type.
            EventDelegate.Add(LP1Button.onClick, () =>
            {
                ChangeSelected(LP1Button);
            });
            EventDelegate.Add(LP2Button.onClick, () =>
            {
                ChangeSelected(LP2Button);
            });
            EventDelegate.Add(LP3Button.onClick, () =>
            {
                ChangeSelected(LP3Button);
            });
        }

        /// <summary>
        /// Selecting from code also calls onSelectedLP; values without a case fall to default and
        /// change nothing, not even the sprites.
        /// </summary>
        public void ChangeSelected(RaidLive.UseLPType lpType)
        {
            switch (lpType)
            {
                case RaidLive.UseLPType.One:
                    ChangeSelected(LP1Button);
                    break;
                case RaidLive.UseLPType.Two:
                    ChangeSelected(LP2Button);
                    break;
                case RaidLive.UseLPType.Three:
                    ChangeSelected(LP3Button);
                    break;
                default:
                    break;
            }
        }

        private void ChangeSelected(UIButton button)
        {
            // 選択中のボタン属性を切り替えるためそれ以外を全て標準ボタンに変更する
            LP1Button.normalSprite = "btn_unit_active1";
            LP2Button.normalSprite = "btn_unit_active2";
            LP3Button.normalSprite = "btn_unit_active3";

            // GameObjectでの判定はpublicで取得するのは嫌なので
            if (button == LP1Button)
            {
                LP1Button.normalSprite = "btn_unit_pushed1";
                onSelectedLP(RaidLive.UseLPType.One);
            }
            if (button == LP2Button)
            {
                LP2Button.normalSprite = "btn_unit_pushed2";
                onSelectedLP(RaidLive.UseLPType.Two);
            }
            if (button == LP3Button)
            {
                LP3Button.normalSprite = "btn_unit_pushed3";
                onSelectedLP(RaidLive.UseLPType.Three);
            }
            
            UpdateSpriteSize(LP1Button);
            UpdateSpriteSize(LP2Button);
            UpdateSpriteSize(LP3Button);
        }

        /// <summary>
        /// Each button must carry a UISprite on its own GameObject; the size passed is its current
        /// one, so the dimensions stay unchanged.
        /// </summary>
        private void UpdateSpriteSize(UIButton button)
        {
            var sprite = button.gameObject.GetComponent<UISprite>();
            sprite.SetDimensions(sprite.width, sprite.height);
        }
    }
}
