/*
 * Sets up one stage icon in a stage list: it wires the click action only for stages the user can
 * play, and it picks the icon texture from the user's progress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShootingGameStageScrollViewItem : MonoBehaviour
{
    [SerializeField]
    private UITexture icon;

    [SerializeField]
    private UISprite nextStage;

    // アイコンを設定する.
    public void Initialize(ShootingGameStage shootingGameStage, ShootingGameUser shootingGameUser, Dictionary<string, Asset> assetDictionary, Action onClick)
    {
        GameKit.UIUtil.TrySetActive(nextStage, false);
        // Stages the user cannot play get no click handler and no button effect.
        if (shootingGameUser.CanPlay(shootingGameStage.Id)) {
            TouchEventListener listner = TouchEventListener.Get(icon.gameObject);
            listner.onClick = delegate(GameObject _go, Vector2 _pos) {
                if (onClick != null) {
                    onClick();
                }
            };
            icon.gameObject.AddMissingComponent<ButtonEffectFunction>();
        }

        // Checks run in order. The next stage shows its normal icon plus the next-stage marker.
        // When everything is cleared, every stage shows its normal icon. Otherwise cleared stages
        // show the cleared icon and the rest show the locked one.
        if (shootingGameUser.NextStageId == shootingGameStage.Id) {
            GameKit.UIUtil.TrySetTexture(this.icon, assetDictionary, shootingGameStage.IconAssetCode);
            GameKit.UIUtil.TrySetActive(nextStage, true);
        } else if (shootingGameUser.AllCleared) {
            // すべてをクリアしているならすべてのステージを選択できるようにしたい
            GameKit.UIUtil.TrySetTexture(this.icon, assetDictionary, shootingGameStage.IconAssetCode);
        } else if (shootingGameUser.IsCleared(shootingGameStage.Id)) {
            GameKit.UIUtil.TrySetTexture(this.icon, assetDictionary, shootingGameStage.IconClearedAssetCode);
        } else {
            GameKit.UIUtil.TrySetTexture(this.icon, assetDictionary, shootingGameStage.IconLockedAssetCode);
        }
    }
}
