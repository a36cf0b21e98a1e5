/*
 * Plays a one-shot popup animation announcing a special event and reports when it ends. Play
 * creates a motion view, waits for the preloaded popup asset, plays its fixed part and calls
 * completion from the play-finished callback. It then maps one animation event key to a sound
 * effect on the played instance. close shuts the motion view if Play created one.
 */
using UnityEngine;
using GameKit;

using System;
using System.Collections.Generic;

public class GreetingSpecialEventAppearView : PlainView
{
    /// <summary>
    /// プレハブ
    /// </summary>
    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Greeting/GreetingSpecialEventAppearView"); } }

    private SsMotionView ssMotionView;

    public void Play(Action completion)
    {
        // Kept in a field so close can reach it; close skips it while it is still null.
        ssMotionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, Layer.LayerDepth + 1);

        Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.AnimationEventPopup, (asset) =>
        {
            SsAnimationAsset ssAnimationAsset = new SsAnimationAsset();
            ssAnimationAsset.Initialize(asset);

            // The part is chosen by a fixed name, unlike the result view, which derives it from
            // the greeting result.
            Script_SpriteStudio_Root rootPrefab = ssAnimationAsset.GetRootPrefab(PartsRootName.SpecialEventAppear);

            GameObject gameObject = ssMotionView.PlayOnce(rootPrefab, Vector3.zero, false, (_go) =>
            {
                if (completion != null)
                {
                    completion();
                }
            });

            // Registered after PlayOnce because the mapping is attached to the instance that call
            // returns.
            Dictionary<string, Action> keyCallBackMapping = new Dictionary<string, Action>();

            keyCallBackMapping.Add(CallbackKey.PlaySound, () =>
            {
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Twinkle);
            });

            SsMotionUtil.SetCallBack(gameObject, keyCallBackMapping);
        });
    }

    protected override void close()
    {
        if (ssMotionView != null)
        {
            ssMotionView.Close();
        }
    }

    /// <summary>
    /// パーツルート名クラス
    /// </summary>
    private class PartsRootName
    {
        public static readonly string SpecialEventAppear = "produce_touchevent";
    }

    /// <summary>
    /// コールバックのキー名クラス
    /// </summary>
    private class CallbackKey
    {
        public static readonly string PlaySound = "play_sound";
    }
}
