/*
 * Plays the second gacha animation stage: a cheer sound effect, then one one-shot clip chosen by
 * animation type on its own SsMotionView at GameLayerL2. Initialize must run first to supply the
 * type and the motion asset. When the clip ends, the caller's completion runs at once and the
 * motion view is closed one frame later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ガチャ実行中アニメーション：[みんなよろこべなどまで]
/// </summary>
public class GachaScene2 : MonoBehaviour
{
    [SerializeField]
    private Texture2D commonTexture;

    [SerializeField]
    private Texture2D stageTexture;

    /// <summary>
    /// Normal, Paid and Special map to pattern__1, pattern__2 and pattern__3. Any other value uses
    /// pattern__1.
    /// </summary>
    private GachaAnimationType animationType;
    private SsAnimationAsset scene2AnimationAsset;

    private SsMotionView ssMotionView;

    private static class PartsRootNames
    {
        public static readonly string Animation = "animation";
    }

    private static class AnimationNames
    {
        public static readonly string Normal = "pattern__1";
        public static readonly string Paid = "pattern__2";
        public static readonly string Special = "pattern__3";
    }

    public void Initialize(GachaAnimationType animationType, SsAnimationAsset scene2AnimationAsset)
    {
        this.animationType = animationType;
        this.scene2AnimationAsset = scene2AnimationAsset;
    }

    public void Play(Action completion)
    {
        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Cheer);
        this.ssMotionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, LayerDefine.LayerDepth.GameLayerL2);
        var rootObject = scene2AnimationAsset.GetRootPrefab(PartsRootNames.Animation);
        string animationName;
        switch (this.animationType)
        {
            case GachaAnimationType.Normal:
            default:
                animationName = AnimationNames.Normal;
                break;
            case GachaAnimationType.Paid:
                animationName = AnimationNames.Paid;
                break;
            case GachaAnimationType.Special:
                animationName = AnimationNames.Special;
                break;
        }
        // The clip's end callback is the only path to completion; nothing else here calls it.
        var animationObject = this.ssMotionView.PlayOnce(rootObject, animationName, Vector3.zero, false, _ =>
        {
            StartCoroutine(DelayOneFrame(() =>
            {
                if (this.ssMotionView != null)
                {
                    this.ssMotionView.Close();
                    this.ssMotionView = null;
                }
            }));
            completion();
        });
        // The clip's root gets the common texture on "_common_common" and the stage texture on
        // "_common_bg-stage". Effect roots are not touched here.
        SsMotionUtil.SetMaterialTexture(animationObject.GetComponentInChildren<Script_SpriteStudio_Root>(), "_common_common", this.commonTexture);
        SsMotionUtil.SetMaterialTexture(animationObject.GetComponentInChildren<Script_SpriteStudio_Root>(), "_common_bg-stage", this.stageTexture);
    }

    /// <summary>
    /// Waits one frame before running the callback, so the view is closed after completion has
    /// already run.
    /// </summary>
    private IEnumerator DelayOneFrame(Action callback)
    {
        yield return null;
        callback();
    }
}
