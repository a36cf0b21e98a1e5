/*
 * Plays a one-shot result animation for a greeting outcome and reports when it ends. Play creates
 * a motion view, waits for the preloaded result animation asset, and picks the animation part from
 * the story action, result type and character heart. It then plays that part and calls completion
 * from the play-finished callback. After playback starts, it swaps the icon texture for the love
 * action and hooks sound effects to the animation's event keys. close shuts the motion view that
 * Play created.
 */
using UnityEngine;
using GameKit;

using System;
using System.Collections.Generic;

public class GreetingResultView : PlainView
{
    /// <summary>
    /// プレハブ
    /// </summary>
    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Greeting/GreetingResultView"); } }

    private SsMotionView ssMotionView;

    public void Play(GreetingResult greetingResult, UserCard userCard, Dictionary<string, Asset> assetDictionary, Action completion)
    {
        // Stored in a field so close can shut it; it is added one depth step past this view's own
        // layer depth.
        ssMotionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, Layer.LayerDepth + 1);

        // Everything below runs inside the asset callback, so playback begins only once the asset
        // is handed over.
        Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.AnimationEventResult, (asset) =>
        {
            SsAnimationAsset ssAnimationAsset = new SsAnimationAsset();
            ssAnimationAsset.Initialize(asset);

            Script_SpriteStudio_Root rootPrefab = ssAnimationAsset.GetRootPrefab(QuestEventView.GetStoryActionPartsRootName(greetingResult.StoryAction, greetingResult.Type, greetingResult.CharacterHeart));

            // The icon swap and the sound hooks below act on the instance this call returns, so
            // they must follow it.
            GameObject gameObject = ssMotionView.PlayOnce(rootPrefab, Vector3.zero, false, (_go) =>
            {
                if (completion != null)
                {
                    completion();
                }
            });

            // 「親愛」アイコンはユーザーカードに設定されている画像を表示したいがレミューが設定されてしまうので、ここで書き換える
            if (greetingResult.StoryAction.Type == QuestStoryAction.StoryActionType.Love)
            {
                Script_SpriteStudio_Root root = gameObject.GetComponentInChildren<Script_SpriteStudio_Root>();
                SsMotionUtil.SetMaterialTexture(root, ObjectName.Icon, assetDictionary, userCard.IconAssetCode);
            }

            Dictionary<string, Action> keyCallBackMapping = new Dictionary<string, Action>();

            keyCallBackMapping.Add(CallbackKey.PlaySound, () =>
            {
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.GetCard3);
            });

            keyCallBackMapping.Add(CallbackKey.PlaySound2, () =>
            {
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.LevelUpUser);
            });

            SsMotionUtil.SetCallBack(gameObject, keyCallBackMapping);

        });
    }

    protected override void close()
    {
        // Null when Play was never called, so close then does nothing.
        if (ssMotionView != null)
        {
            ssMotionView.Close();
        }
    }

    /// <summary>
    /// オブジェクト名クラス
    /// </summary>
    private class ObjectName
    {
        /// <summary>
        /// Name of the part inside the played animation whose material texture is replaced.
        /// </summary>
        public static readonly string Icon = "replace-icon";
    }

    /// <summary>
    /// コールバックのキー名クラス
    /// </summary>
    private class CallbackKey
    {
        /// <summary>
        /// Event keys the animation raises; each is mapped below to one sound effect.
        /// </summary>
        public static readonly string PlaySound = "play_sound";
        public static readonly string PlaySound2 = "play_sound2";
    }
}
