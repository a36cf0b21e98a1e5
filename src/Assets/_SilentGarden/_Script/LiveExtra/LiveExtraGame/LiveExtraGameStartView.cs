/*
 * Runs the extra game's start sequence as a chain of steps. On a first play, when the first-play
 * preference is unset or true, a tutorial popup comes first. Next, a start animation plays in a
 * view one layer above this one; its "ready" and "go" markers play sounds, and "go" also calls
 * onGo. Closing that animation advances the chain to completion. close() cancels whatever remains.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LiveExtraGameStartView : PlainView
{
    private static class PartsRootNames
    {
        public static readonly string StartAnimation = "mov_start";
    }

    private SsMotionView ssMotionView;
    private GameKit.ActionChainManager actionChain;

    public void Initialize
    (
        SsAnimationAsset liveExtraGameAnimationAsset,
        Dictionary<string, Asset> assetDictionary,

        // onGoはスタートではなく、ゴーの言葉が始まるタイミングで呼び出されるので、UI的な区切りに利用可能
        Action onGo,
        Action completion
    )
    {
        // The chain runs its steps one after another; each step calls its _completion to let the
        // next begin.
        actionChain = GameKit.ActionChainManager.Create(gameObject);

        var first = GameKit.PrefUtil.GetBool(LiveExtraGameController.FirstPlayPrefKey, true);
        if (first)
        {
            actionChain.Add((_completion) =>
            {
                TutorialConductor.ViewPopup(
                    ParentController(),
                    TutorialPopupTaskHolder.TaskType.LiveExtraGame1_2,
                    assetDictionary,
                    _completion);
            });
        }

        actionChain.Add((_completion) =>
        {
            ssMotionView = ParentController().AddView<SsMotionView>(SsMotionView.Prefab,
                                                                    Layer.LayerDepth + 1);

            var prefab = liveExtraGameAnimationAsset.GetRootPrefab(PartsRootNames.StartAnimation);
            // The action callback can come more than once on a looping animation. Clearing
            // ssMotionView after the first run lets only one call close the view and advance the
            // chain. If close() already cleared it, the chain is not advanced.
            var go = ssMotionView.PlayOnce(
                prefab,
                Vector3.zero,
                loop: true,
                action: _go =>
                {
                    if (ssMotionView != null)
                    {
                        ssMotionView.Close();
                        ssMotionView = null;
                        _completion();
                    }
                });

            // The keys must match the marker names in the start animation; SetCallBack attaches
            // them to the spawned object.
            var callBacks = new Dictionary<string, Action>();
            callBacks.Add("ready", () =>
            {
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Bubble);
            });
            callBacks.Add("go", () =>
            {
                if (onGo != null)
                {
                    onGo();
                }

                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Burst);
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.CheerShort);
            });

            SsMotionUtil.SetCallBack(go, callBacks);
        });

        actionChain.Add(completion);
        actionChain.Execute();
    }

    /// <summary>
    /// Disabling the chain keeps pending steps, including completion, from running after the view
    /// closes.
    /// </summary>
    protected override void close()
    {
        if (ssMotionView != null)
        {
            ssMotionView.Close();
            ssMotionView = null;
        }

        if (actionChain != null)
        {
            actionChain.Disable();
        }
    }
}
