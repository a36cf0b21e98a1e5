/*
 * Plays the end-of-game result animation and reports when the player taps to continue. Initialize
 * hides the labels, adds two motion layers just below and above this view, and plays the "finish"
 * motion on the lower one. Named frame callbacks bind labels to animated parts, play sounds and
 * start the light motion. When the finish motion ends, the bonus is added to the base points
 * through a number-slot animation, and the touch prompt appears after it. With no bonus, the
 * motion stays paused at "getflower" and the prompt is shown from there. A tap shows a tutorial
 * popup on first play and then calls completion.
 */
using System.Collections.Generic;
using UnityEngine;


public class LiveExtraGameResultView : PlainView
{
    private static class PartsRootNames
    {
        public static readonly string Finish = "mov_finish";
        public static readonly string TouchScreen = "mov_TouchScreen";
        public static readonly string Slot = "mov_slot";
    }

    private static class AnimationNames
    {
        public static readonly string Finish = "finish";
        public static readonly string FinishText = "finish_numplus";
        public static readonly string FinishLight = "finish_lite";
    }

    [SerializeField]
    private UILabel eventPointLabel;
    [SerializeField]
    private LiveExtraGameResultText resultText1;
    [SerializeField]
    private UIEventListener eventListener;
    [SerializeField]
    private GameObject touchScreenLabel;

    public static new GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/LiveExtraGame/LiveExtraGameResultView"); } }

    private SsAnimationAsset liveExtraGameAnimationAsset;
    private SsMotionView ssMotionView1;
    private SsMotionView ssMotionView2;
    private Dictionary<string, Asset> assetDictionary;
    private System.Action completion;
    /// <summary>
    /// Running total on the label: set to the base EventPoint at "num", then raised by the bonus in
    /// AddPointToLabel.
    /// </summary>
    private int point = 0;

    public void Initialize
        (
            RaidLiveExtraGameResultResponse response,
            SsAnimationAsset liveExtraGameAnimationAsset,
            Dictionary<string, Asset> assetDictionary,
            System.Action completion
        )
    {
        this.liveExtraGameAnimationAsset = liveExtraGameAnimationAsset;
        this.assetDictionary = assetDictionary;
        this.completion = completion;

        GameKit.UIUtil.TrySetActive(eventPointLabel, false);
        GameKit.UIUtil.TrySetActive(resultText1, false);
        GameKit.UIUtil.TrySetActive(touchScreenLabel, false);

        // Depth -1 puts the finish motion behind this view's labels; depth +1 puts the light and
        // slot motions in front.
        ssMotionView1 = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, Layer.LayerDepth - 1);
        ssMotionView2 = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, Layer.LayerDepth + 1);

        var prefab = liveExtraGameAnimationAsset.GetRootPrefab(PartsRootNames.Finish);

        // The end callback runs the point count-up, then shows the touch prompt.
        var motionInstance = ssMotionView1.PlayOnce(prefab, AnimationNames.Finish, Vector3.zero, false, _go =>
        {
            AddPointToLabel(response.BonusEventPoint, SetTouchScreen);
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.RingEcho);
        });

        var partsMap = SsMotionUtil.GetNameObjectMap(motionInstance);
        var partsRoot = motionInstance.GetComponentInChildren<Script_SpriteStudio_Root>();

        // Keys are part names in the finish motion; SetCallBack at the end attaches them all at
        // once.
        var callbackMap = new Dictionary<string, System.Action>();
        callbackMap.Add("num", () =>
        {
            point = response.EventPoint;
            GameKit.UIUtil.TrySetActive(eventPointLabel, true);
            eventPointLabel.text = response.EventPoint.ToString();
            // TransformBinder makes the label follow the animated "num" part.
            eventPointLabel.gameObject.AddComponent<TransformBinder>().Bind(partsMap["num"]);
        });

        callbackMap.Add("getflower", () =>
        {
            // The motion pauses here and resumes only when there is a bonus to show.
            partsRoot.AnimationPause(true);
            if (response.BonusEventPoint > 0)
            {
                partsRoot.AnimationPause(false);
            }
            else
            {
                SetTouchScreen();
            }
        });

        callbackMap.Add("litestart", () =>
        {
            ssMotionView2.PlayOnce(prefab, AnimationNames.FinishLight, Vector3.zero, true, _go =>
            {

            });
        });

        callbackMap.Add("flower", () =>
        {
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Appeal);
        });

        // Shows the bonus text row and plays its motion 160 units below center, binding the text
        // to the "pointplus" part.
        callbackMap.Add("numplus", () =>
        {
            GameKit.UIUtil.TrySetActive(resultText1, true);
            resultText1.Initialize(response.BonusEventPoint);

            var resultPrefab = liveExtraGameAnimationAsset.GetRootPrefab(PartsRootNames.Finish);

            var resultMotionInstance = ssMotionView1.PlayOnce(resultPrefab, AnimationNames.FinishText, new Vector3(0, -160, 0), false, _go =>
            {
                
            });

            var resultPartsMap = SsMotionUtil.GetNameObjectMap(resultMotionInstance);

            resultText1.gameObject.AddComponent<TransformBinder>().Bind(resultPartsMap["pointplus"]);
        });

        SsMotionUtil.SetCallBack(motionInstance, callbackMap);
    }

    /// <summary>
    /// Hides the label while the slot animation counts. Example: base 300 plus bonus 50 makes
    /// this.point 350, so the slot shows 350 and the label then reads 350.
    /// </summary>
    private void AddPointToLabel(int point, System.Action completion)
    {
        GameKit.UIUtil.TrySetActive(eventPointLabel, false);

        this.point += point;

        var slotPrefab = liveExtraGameAnimationAsset.GetRootPrefab(PartsRootNames.Slot);

        var numberSlot = NGUITools.AddMissingComponent<NumberSlot>(gameObject);
        numberSlot.Initialize(slotPrefab, ssMotionView2, eventPointLabel.transform.localPosition + new Vector3(-15, 0, 0), new Vector3(-35, 0, 0), this.point, () =>
        {
            eventPointLabel.text = this.point.ToString();
            GameKit.UIUtil.TrySetActive(eventPointLabel, true);
            completion();
        });
    }

    private void SetTouchScreen()
    {
        GameKit.UIUtil.TrySetActive(touchScreenLabel, true);

        eventListener.onClick = (_go) =>
        {
            // Clearing the handler first means repeated taps cannot call completion more than
            // once.
            eventListener.onClick = null;
            PlayTutorial(TutorialPopupTaskHolder.TaskType.LiveExtraGame1_5, () =>
            {
                completion();
            });
        };
    }

    private void PlayTutorial(TutorialPopupTaskHolder.TaskType type, System.Action completion)
    {
        // The first-play pref defaults to true, so the popup shows until the flag is cleared.
        var firstPlay = GameKit.PrefUtil.GetBool((LiveExtraGameController.FirstPlayPrefKey), true);
        if (firstPlay)
        {
            TutorialConductor.ViewPopup(this.ParentController(), type, assetDictionary, () =>
            {
                completion();
            });
        }
        else
        {
            completion();
        }
    }
}
