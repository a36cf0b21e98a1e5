/*
 * Plays the first gacha animation stage through a single SsMotionView: a one-shot prepare clip
 * that starts the gacha BGM, an idle loop that waits for a screen touch, then a one-shot open
 * clip. Each step hands the next one in as its completion. The idle step parks its continuation in
 * the completion field until OnTouchScreen fires. Initialize must run before Play, since every
 * clip choice and the motion asset come from it. The motion view and the idle object are torn down
 * one frame late through DelayOneFrame, after the caller's completion has already run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// ガチャ実行中アニメーション：[画面押して下さいまで]
/// </summary>
public class GachaScene1 : MonoBehaviour
{
    [SerializeField]
    private Texture2D commonTexture;

    /// <summary>
    /// Chooses the Normal, Paid or Special clip set; any other value uses the Normal clips.
    /// </summary>
    private GachaAnimationType animationType;
    private SsAnimationAsset scene1AnimationAsset;
    /// <summary>
    /// Holds the continuation of the idle step, which runs the open animation. It is set in
    /// PlayIdolAnimation and called once by OnTouchScreen.
    /// </summary>
    private Action completion;

    private GameObject idleAnimationObject;
    private SsMotionView ssMotionView;
    /// <summary>
    /// Non-null only while waiting for the touch. OnTouchScreen clears it, so a second touch does
    /// nothing.
    /// </summary>
    private TouchScreenView touchScreenView;

    private static class PartsRootNames
    {
        public static readonly string Animation = "animation";
    }

    private static class AnimationNames
    {
        public static readonly string NormalPrepare = "pattern__1_cut1";
        public static readonly string PaidPrepare = "pattern__2_cut1";
        public static readonly string SpecialPrepare = "pattern__3_cut1";
        public static readonly string NormalIdle = "pattern__1_cut1_loop";
        public static readonly string PaidIdle = "pattern__2_cut1_loop";
        public static readonly string SpecialIdle = "pattern__3_cut1_loop";
        public static readonly string NormalOpen = "pattern__1_cut2";
        public static readonly string PaidOpen = "pattern__2_cut2";
        public static readonly string SpecialOpen = "pattern__3_cut2";
    }

    public void Initialize(GachaAnimationType animationType, SsAnimationAsset scene1AnimationAsset)
    {
        this.animationType = animationType;
        this.scene1AnimationAsset = scene1AnimationAsset;
    }

    public void Play(Action completion)
    {
        // One motion view on GameLayerL1 is shared by all three clips and is closed only after the
        // open clip ends.
        this.ssMotionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, LayerDefine.LayerDepth.GameLayerL1);
        PlayPrepareAnimation(() =>
        {
            PlayIdolAnimation(() =>
            {
                PlayOpenAnimation(() =>
                {
                    // The view is closed a frame later, but completion below runs right away. So
                    // the next stage starts while this view still exists for that one frame.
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
            });
        });
    }

    private void PlayPrepareAnimation(Action completion)
    {
        var rootObject = scene1AnimationAsset.GetRootPrefab(PartsRootNames.Animation);
        string animationName;
        switch (this.animationType)
        {
            case GachaAnimationType.Normal:
            default:
                animationName = AnimationNames.NormalPrepare;
                break;
            case GachaAnimationType.Paid:
                animationName = AnimationNames.PaidPrepare;
                break;
            case GachaAnimationType.Special:
                animationName = AnimationNames.SpecialPrepare;
                break;
        }
        // When this clip finishes, its callback runs the idle step handed in by Play.
        var animationObject = this.ssMotionView.PlayOnce(rootObject, animationName, Vector3.zero, true, _ =>
        {
            completion();
        });
        // The material named "_common_common" in the clip's root gets the serialized common
        // texture. The same swap is repeated for every clip in this class.
        SsMotionUtil.SetMaterialTexture(animationObject.GetComponentInChildren<Script_SpriteStudio_Root>(), "_common_common", this.commonTexture);
        // Frame events named "startBgm" in the clip start the gacha BGM with the arguments 1.0f
        // and true.
        var frameCallback = new Dictionary<string, Action>
        {
            {
                "startBgm", () =>
                {
                    CommonAudioPlayer.PlayBGM(PreloadAssetCodes.BGMGacha, 1.0f, true);
                }
            }
        };
        SsMotionUtil.SetCallBack(animationObject, frameCallback);
    }

    private void PlayIdolAnimation(Action completion)
    {
        var rootObject = scene1AnimationAsset.GetRootPrefab(PartsRootNames.Animation);
        string animationName;
        switch (this.animationType)
        {
            case GachaAnimationType.Normal:
            default:
                animationName = AnimationNames.NormalIdle;
                break;
            case GachaAnimationType.Paid:
                animationName = AnimationNames.PaidIdle;
                break;
            case GachaAnimationType.Special:
                animationName = AnimationNames.SpecialIdle;
                break;
        }
        // The loop clip has no end callback, so progress depends on the touch screen view below.
        // Its object is kept so OnTouchScreen can destroy it.
        this.idleAnimationObject = this.ssMotionView.PlayLoop(rootObject, animationName, Vector3.zero);
        SsMotionUtil.SetMaterialTexture(this.idleAnimationObject.GetComponentInChildren<Script_SpriteStudio_Root>(), "_common_common", this.commonTexture);
        // Effect roots inside the loop also get the common texture, a step the prepare and open
        // clips skip.
        foreach (var effect in this.idleAnimationObject.GetComponentsInChildren<Script_SpriteStudio_RootEffect>())
        {
            SsMotionUtil.SetMaterialTexture(effect, "_common_common", this.commonTexture);
        }
        this.completion = completion;
        // The touch view sits above the motion on GameLayerL2 and calls OnTouchScreen. Its
        // TouchScreenObject is then hidden.
        this.touchScreenView = TouchScreenView.PresentTouchScreenView(this.ParentController(), OnTouchScreen, LayerDefine.LayerDepth.GameLayerL2);
        this.touchScreenView.TouchScreenObject.TrySetActive(false);
    }

    private void PlayOpenAnimation(Action completion)
    {
        var rootObject = scene1AnimationAsset.GetRootPrefab(PartsRootNames.Animation);
        string animationName;
        switch (this.animationType)
        {
            case GachaAnimationType.Normal:
            default:
                animationName = AnimationNames.NormalOpen;
                break;
            case GachaAnimationType.Paid:
                animationName = AnimationNames.PaidOpen;
                break;
            case GachaAnimationType.Special:
                animationName = AnimationNames.SpecialOpen;
                break;
        }
        var animationObject = this.ssMotionView.PlayOnce(rootObject, animationName, Vector3.zero, true, _ =>
        {
            completion();
        });
        SsMotionUtil.SetMaterialTexture(animationObject.GetComponentInChildren<Script_SpriteStudio_Root>(), "_common_common", this.commonTexture);
    }

    /// <summary>
    /// Acts only on the first touch. The view is closed and cleared, the idle loop object is
    /// destroyed one frame later, and the stored continuation starts the open clip.
    /// </summary>
    private void OnTouchScreen()
    {
        if (this.touchScreenView != null)
        {
            this.touchScreenView.Close();
            this.touchScreenView = null;
            // (ここで Destroy すると SsMotionFrameCallBack が呼ばれないので 1 フレーム待ってから破棄する)
            StartCoroutine(DelayOneFrame(() =>
            {
                if (this.idleAnimationObject != null)
                {
                    Destroy(this.idleAnimationObject);
                    this.idleAnimationObject = null;
                }
            }));
            this.completion();
        }
    }

    /// <summary>
    /// Coroutine that yields null to wait one frame and then runs the callback. It is started with
    /// StartCoroutine on this component.
    /// </summary>
    private IEnumerator DelayOneFrame(Action callback)
    {
        yield return null;
        callback();
    }
}
