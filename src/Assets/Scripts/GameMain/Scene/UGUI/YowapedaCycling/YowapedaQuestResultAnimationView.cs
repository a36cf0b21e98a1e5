/*
 * Shows the quest result animation. A jewel count drains to zero while the base distance counts up
 * from zero, an optional additional distance appears, and the total distance counts up. Initialize
 * stores the values, sums the final total, hides the result widgets, and prepares the motion view
 * and asset. Play picks the animation root by whether any additional distance exists, starts it
 * once, and attaches callbacks by key to the started object. Completion runs when the animation
 * ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class YowapedaQuestResultAnimationView : PlainView
{
    [SerializeField]
    UILabel jewelCountLabel;

    [SerializeField]
    UILabel baseAddedDistanceLabel;

    [SerializeField]
    UILabel additionalAddedDistanceLabel;

    [SerializeField]
    UIWidget totalDistanceWidget;

    [SerializeField]
    UILabel totalDistanceLabel;

    int beforeCyclingDistance;
    int ssJewelsCount;
    int baseAddedDistance;
    int additionalAddedDistance;
    int afterCyclingDistance;

    SsMotionView animationView;
    SsAnimationAsset animationAsset;
    GameObject animationObject;

    public static GameObject Prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/Yowapeda/YowapedaQuestResultAnimationView");
        }
    }

    private class CallbackKey
    {
        public static readonly string ShowScore = "show_score";
        public static readonly string ShowGetPoint = "show_get_point";
        public static readonly string ShowGetPointCountup = "show_get_point_countup";
        public static readonly string ShowGetPointAdditionalCountup = "show_get_point_additional_countup";
        public static readonly string ShowCountup = "show_countup";
    }

    public void Initialize(int beforeCyclingDistance, int ssJewelsCount, int baseAddedDistance, int additionalAddedDistance, string animationAssetCode, Dictionary<string, Asset> assetDictionary)
    {
        this.beforeCyclingDistance = beforeCyclingDistance;
        this.ssJewelsCount = ssJewelsCount;
        this.baseAddedDistance = baseAddedDistance;
        this.additionalAddedDistance = additionalAddedDistance;
        // The final total adds both gains. For example, 3,000 before plus 500 base plus 200
        // additional gives 3,700.
        this.afterCyclingDistance = beforeCyclingDistance + baseAddedDistance + additionalAddedDistance;

        // These stay hidden until the matching callbacks reveal them.
        GameKit.UIUtil.TrySetActive(jewelCountLabel, false);
        GameKit.UIUtil.TrySetActive(baseAddedDistanceLabel, false);
        GameKit.UIUtil.TrySetActive(additionalAddedDistanceLabel, false);
        GameKit.UIUtil.TrySetActive(totalDistanceWidget, false);

        animationView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, Layer.LayerDepth);

        animationAsset = new SsAnimationAsset();
        animationAsset.Initialize(assetDictionary.Asset(animationAssetCode));
    }

    public void Play(Action completion)
    {
        var rootPrefab = animationAsset.GetRootPrefab(PartsRootName());
        animationObject = animationView.PlayOnce(rootPrefab, Vector3.zero, false, (_go) =>
        {
            if (completion != null)
            {
                completion();
            }
        });

        // This is built after PlayOnce because SetCallBack needs the object it returned.
        var callBackList = new Dictionary<string, Action>();
        callBackList.Add(CallbackKey.ShowScore,
            () =>
            {
                // Starts the total at its pre-quest value. ShowCountup later tweens it to
                // afterCyclingDistance.
                GameKit.UIUtil.TrySetText(totalDistanceLabel, TextUtil.NumberFormat(beforeCyclingDistance));
                GameKit.UIUtil.TrySetActive(totalDistanceWidget, true);
                GameKit.TweenA.Add(totalDistanceWidget.gameObject, 0.1f, 1f).From(0f);
            });
        callBackList.Add(CallbackKey.ShowGetPoint,
            () =>
            {
                GameKit.UIUtil.TrySetActive(jewelCountLabel, true);
                GameKit.UIUtil.TrySetText(jewelCountLabel, ssJewelsCount);
                GameKit.TweenA.Add(jewelCountLabel.gameObject, 0.1f, 1f).From(0f);

                GameKit.UIUtil.TrySetActive(baseAddedDistanceLabel, true);
                // The base label first reads the add format filled with zero, matching the start
                // of its count-up from 0.
                GameKit.UIUtil.TrySetText(baseAddedDistanceLabel, string.Format(AppLocalization.Dictionary.AddValueFormat, 0));
                GameKit.TweenA.Add(baseAddedDistanceLabel.gameObject, 0.1f, 1f).From(0f);
            });
        callBackList.Add(CallbackKey.ShowGetPointCountup,
            () =>
            {
                // Jewels count down to zero while the base distance counts up from zero, both over
                // 0.2 seconds. For example, 10 jewels fall to 0 as +0 rises to +500.
                GameKit.TweenLabelIntValue.Add(jewelCountLabel.gameObject, 0.2f, 0).WithFormat("{0:#,0}").From(ssJewelsCount);
                // The add format is filled with a placeholder instead of a number, which produces
                // a format string that the tween fills with each value.
                GameKit.TweenLabelIntValue.Add(baseAddedDistanceLabel.gameObject, 0.2f, baseAddedDistance).WithFormat(string.Format(AppLocalization.Dictionary.AddValueFormat, "{0:#,0}")).From(0);
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.GaugeUp);
            });
        callBackList.Add(CallbackKey.ShowGetPointAdditionalCountup,
            () =>
            {
                GameKit.UIUtil.TrySetActive(additionalAddedDistanceLabel, true);
                // The additional distance is set directly with the parenthesised format and has no
                // count-up.
                GameKit.UIUtil.TrySetText(additionalAddedDistanceLabel, string.Format(AppLocalization.Dictionary.AddValueFormatWithParenthesis, additionalAddedDistance));
                GameKit.TweenA.Add(additionalAddedDistanceLabel.gameObject, 0.1f, 1f).From(0f);
            });
        callBackList.Add(CallbackKey.ShowCountup,
            () =>
            {
                // Counts from the pre-quest total up to the summed final total.
                GameKit.TweenLabelIntValue.Add(totalDistanceLabel.gameObject, 0.2f, afterCyclingDistance).WithFormat("{0:#,0}").From(beforeCyclingDistance);
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.GaugeUp);
            });
        SsMotionUtil.SetCallBack(animationObject, callBackList);
    }

    /// <summary>
    /// Any positive additional distance selects the special-effect root. Zero or a negative value
    /// selects the plain one.
    /// </summary>
    private string PartsRootName()
    {
        if (additionalAddedDistance > 0)
        {
            return "with_special_effect";
        }
        return "without_special_effect";
    }
}
