/*
 * Plays an enemy appearance animation for the rival unit and closes on a tap once the animation is
 * done. Initialize writes the rival leader's name into the message, hides the message, disables
 * the touch collider and installs the tap handler. StartAnimation must follow: it adds a motion
 * view one layer below, plays the animation once, swaps in the rival card art, binds the message
 * to an animation part and wires the sounds. When playback ends, taps are enabled and the message
 * appears; a tap then removes the binder and closes the motion view and this view.
 */
using System.Collections.Generic;

using GameKit;

using System;
using UnityEngine;

public class QuestDrefesAppearView : PlainView
{
    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/QuestBattle/QuestDrefesAppearView"); }
    }

    [SerializeField]
    private UILabel enemyText;

    [SerializeField]
    private UIEventListener touchEventListener;

    private Unit rivalUnit;
    private Dictionary<string, Asset> assetDictionary;

    private SsAnimationAsset drefesAppearAnimationAsset;
    private SsMotionView ssMotionView;

    public void Initialize(Unit rivalUnit, Dictionary<string, Asset> assetDictionary, SsAnimationAsset drefesAppearAnimationAsset)
    {
        this.rivalUnit = rivalUnit;
        this.assetDictionary = assetDictionary;
        this.drefesAppearAnimationAsset = drefesAppearAnimationAsset;

        enemyText.text = string.Format(AppLocalization.Dictionary.QuestBattleAppearMessageFormat, rivalUnit.LeaderUserCard.Name);
        enemyText.gameObject.SetActive(false); // アニメーションの頭でアクティブにする

        touchEventListener.GetComponent<Collider>().enabled = false; // アニメーションの終わりにインタラクション有効にする

        touchEventListener.onClick = delegate
        {
            // The handler does nothing before StartAnimation, and after the first closing tap,
            // because ssMotionView is null then.
            if (this.ssMotionView != null)
            {
                // アニメーションを閉じる時はBinderをdestroyしないとエラーになっちゃうっぽい・・
                Destroy(enemyText.gameObject.GetComponent<TransformBinder>());

                ssMotionView.Close();
                ssMotionView = null;

                Close();
            }
        };
    }

    public void StartAnimation()
    {
        // アニメーションをするためのView作成
        ssMotionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, Layer.LayerDepth - 1);

        // アニメーション再生
        var rootPrefab = drefesAppearAnimationAsset.GetRootPrefab(PartsRootNames.DrefesAppear);
        var ssObject = ssMotionView.PlayOnce(rootPrefab, Vector3.zero, false, delegate
        {
            // アニメーション終了時にインタラクションを有効にする
            touchEventListener.GetComponent<Collider>().enabled = true;
            enemyText.gameObject.SetActive(true);
        });

        // アニメーションの敵カード差し替え
        Script_SpriteStudio_Root root = ssObject.GetComponentInChildren<Script_SpriteStudio_Root>();
        // The animation's "replace-attacker" material gets the rival leader card's transparent
        // art, looked up in assetDictionary.
        SsMotionUtil.SetMaterialTexture(root, "replace-attacker", assetDictionary, rivalUnit.LeaderUserCard.TransparentFullAssetCode);

        // バインダーの設定（敵出現テキスト）
        Dictionary<string, GameObject> nameObjectMap = SsMotionUtil.GetNameObjectMap(ssObject);
        // The dictionary indexer throws KeyNotFoundException if the animation has no part with
        // this name. Each call adds another binder component.
        enemyText.gameObject.AddComponent<TransformBinder>().Bind(nameObjectMap[ObjectNames.EnemyText]);

        // The Skill sound plays at the start. The Skill2 sound plays each time the animation
        // raises its play_se event.
        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Skill);

        // アニメーションコールバック設定
        Dictionary<string, Action> animationEvents = new Dictionary<string, Action>();
        animationEvents.Add(AnimationKey.PlaySE, () =>
        {
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Skill2);
        });
        SsMotionUtil.SetCallBack(ssObject, animationEvents);
    }

    private class PartsRootNames
    {
        public static readonly string DrefesAppear = "produce_fes_appear";
    }

    private class AnimationKey
    {
        public static readonly string AppearEnemyText = "appear_battleEnemy_text";
        public static readonly string PlaySE = "play_se";
    }
    private class ObjectNames
    {
        public static readonly string EnemyText = "p_battle_enemy_text";
    }
}
