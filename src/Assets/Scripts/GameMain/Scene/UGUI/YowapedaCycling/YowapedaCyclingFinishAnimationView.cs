/*
 * Shows the end-of-run result animation, revealing and counting up item count, distance earned and
 * total distance as the animation fires named callbacks. Initialize stores the numbers, works out
 * the total before this run, hides the result widgets, and prepares the motion view and asset, so
 * it must come before Play. Play starts a one-shot animation chosen by item count and attaches
 * callbacks by key to the object it returns. The completion action runs when the animation
 * finishes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class YowapedaCyclingFinishAnimationView : PlainView
{
    [SerializeField]
    UIWidget itemCountWidget;

    [SerializeField]
    UILabel itemCountLabel;

    [SerializeField]
    UILabel resultDistanceLabel;

    [SerializeField]
    UIWidget totalDistanceWidget;

    [SerializeField]
    UILabel totalDistanceLabel;

    /// <summary>
    /// Distance values for the count-ups. beforeTotalDistance is worked out in Initialize rather
    /// than passed in.
    /// </summary>
    int itemCount;
    int resultDistanceBase;
    int resultDistanceWithItem;
    int beforeTotalDistance;
    int afterTotalDistance;

    SsMotionView animationView;
    SsAnimationAsset animationAsset;
    GameObject animationObject;

    public static GameObject Prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/Yowapeda/YowapedaCyclingFinishAnimationView");
        }
    }

    private class PartsRootName
    {
        public static readonly string Result1 = "result1";
        public static readonly string ResultOver2 = "result2over";
    }

    private class CallbackKey
    {
        public static readonly string ShowScore = "show_score";
        public static readonly string ShowGetPoint = "show_get_point";
        public static readonly string ShowItemCount = "show_item_count";
        public static readonly string ShowGetPointCountup = "show_get_point_countup";
        public static readonly string ShowCountup = "show_countup";
    }

    public void Initialize(int itemCount, int resultDistanceBase, int resultDistanceWithItem, int totalDistance, string animationAssetCode, Dictionary<string, Asset> assetDictionary)
    {
        this.itemCount = itemCount;
        this.resultDistanceBase = resultDistanceBase;
        this.resultDistanceWithItem = resultDistanceWithItem;
        // The total before this run is the new total minus the distance earned with items. For
        // example, a total of 5,000 with 1,200 earned gives 3,800 as the count-up start.
        this.beforeTotalDistance = totalDistance - resultDistanceWithItem;
        this.afterTotalDistance = totalDistance;

        // These widgets start hidden so the animation callbacks can reveal them one by one.
        GameKit.UIUtil.TrySetActive(itemCountWidget, false);
        GameKit.UIUtil.TrySetActive(resultDistanceLabel, false);
        GameKit.UIUtil.TrySetActive(totalDistanceWidget, false);

        animationView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, Layer.LayerDepth);

        animationAsset = new SsAnimationAsset();
        animationAsset.Initialize(assetDictionary.Asset(animationAssetCode));
    }

    public void Play(Action completion)
    {
        var rootPrefab = animationAsset.GetRootPrefab(PartsRootName.Result1);
        // More than one item selects the result2over root, and zero or one item keeps result1.
        if (itemCount > 1)
        {
            rootPrefab = animationAsset.GetRootPrefab(PartsRootName.ResultOver2);
        }

        // Completion is null-checked, so callers may pass none.
        animationObject = animationView.PlayOnce(rootPrefab, Vector3.zero, false, (_go) =>
        {
            if (completion != null)
            {
                completion();
            }
        });

        // Callbacks are attached to the object PlayOnce just returned, so this list is built only
        // after animationObject has been assigned.
        var callBackList = new Dictionary<string, Action>();
        callBackList.Add(CallbackKey.ShowScore,
            () =>
            {
                // Shows the old total first. ShowCountup later tweens it up to the new total.
                GameKit.UIUtil.TrySetText(totalDistanceLabel, TextUtil.NumberFormat(beforeTotalDistance));
                GameKit.UIUtil.TrySetActive(totalDistanceWidget, true);
                GameKit.TweenA.Add(totalDistanceWidget.gameObject, 0.1f, 1f).From(0f);
            });
        callBackList.Add(CallbackKey.ShowGetPoint,
            () =>
            {
                GameKit.UIUtil.TrySetActive(resultDistanceLabel, true);
                // Shows the base distance without the item bonus. ShowGetPointCountup later tweens
                // it up to the with-item value.
                GameKit.UIUtil.TrySetText(resultDistanceLabel, string.Format(AppLocalization.Dictionary.AddValueFormat, TextUtil.NumberFormat(resultDistanceBase)));
                GameKit.TweenA.Add(resultDistanceLabel.gameObject, 0.1f, 1f).From(0f);
            });
        callBackList.Add(CallbackKey.ShowItemCount,
            () =>
            {
                GameKit.UIUtil.TrySetActive(itemCountWidget, true);
                GameKit.UIUtil.TrySetText(itemCountLabel, string.Format(AppLocalization.Dictionary.CollaboEventYowapedaTrainingGameItemCountFormat, itemCount));
                GameKit.TweenA.Add(itemCountWidget.gameObject, 0.1f, 1f).From(0f);
            });
        callBackList.Add(CallbackKey.ShowGetPointCountup,
            () =>
            {
                // Tweens from the base distance to the with-item distance over 0.2 seconds, for
                // example +1,000 rising to +1,200. The format adds the plus sign and thousands
                // separators.
                GameKit.TweenLabelIntValue.Add(resultDistanceLabel.gameObject, 0.2f, resultDistanceWithItem).WithFormat("+{0:#,0}").From(resultDistanceBase);
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.GaugeUp);
            });
        callBackList.Add(CallbackKey.ShowCountup,
            () =>
            {
                // Counts the total from the pre-run value up to the final total, for example 3,800
                // to 5,000.
                GameKit.TweenLabelIntValue.Add(totalDistanceLabel.gameObject, 0.2f, afterTotalDistance).WithFormat("{0:#,0}").From(beforeTotalDistance);
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.GaugeUp);
            });
        SsMotionUtil.SetCallBack(animationObject, callBackList);
    }
}
