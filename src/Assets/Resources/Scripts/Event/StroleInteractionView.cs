/*
 * Shows feedback for a stroke gesture: a widget that follows the touch and a progress bar that
 * fills toward a threshold. BeginStroke resets the bar and fades the view in. UpdatePosition and
 * UpdateProgressValue then run while the stroke lasts. EndStroke drains the bar and fades the view
 * out when the drain finishes; that drain tween is kept so the next BeginStroke can stop it.
 * PlayAchievementAnimation plays a preloaded animation once in a motion view one layer above, and
 * close shuts that view.
 */
using Uween;
using UnityEngine;
using GameKit;

public class StrokeInteractionView : PlainView
{
    [SerializeField] private UIWidget strokeWidget;
    [SerializeField] private UIProgressBar progressBar;
    [SerializeField] private Transform achievementAnimationPosition;

    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Common/StrokeInteractionView"); }
    }

    private class PartsRootName
    {
        public static readonly string CompleteStrokeGauge = "ani_eventResult_gauge";
    }

    private TweenProgressBarValue tweenProgressBarValue;
    private SsMotionView ssMotionView = null;

    void Awake()
    {
        // The view starts fully transparent, so it stays invisible until BeginStroke tweens alpha
        // to 1.
        var widget = GetComponent<UIWidget>();
        var color = widget.color;
        color.a = 0;
        widget.color = color;
    }

    public void BeginStroke()
    {
        // A drain from the previous EndStroke that is still running is disabled, so it cannot keep
        // moving the bar after the reset to 0 below.
        if (tweenProgressBarValue != null && tweenProgressBarValue.IsComplete == false)
        {
            tweenProgressBarValue.enabled = false;
        }
        progressBar.value = 0.0f;

        GameKit.TweenA.Add(gameObject, 0.3f, 1f).EaseInCubic();
    }

    public void EndStroke()
    {
        // The tween is stored so BeginStroke can cancel it. The fade-out starts only after the bar
        // reaches 0.
        tweenProgressBarValue = TweenProgressBarValue.Add(progressBar.gameObject, 0.3f, 0).EaseInCubic()
            .Then(() =>
            {
                GameKit.TweenA.Add(gameObject, 0.3f, 0).EaseOutCubic();
            });
    }

    public void UpdatePosition(Vector2 localPosition)
    {
        strokeWidget.gameObject.LocalPositionAtXY(localPosition.x, localPosition.y);
    }

    public void UpdateProgressValue(float currentValue, float thresholdValue)
    {
        // Clamping keeps the ratio at or below 1. For example, 150 against a threshold of 100
        // gives 1.0, and 50 against 100 gives 0.5.
        if (currentValue > thresholdValue)
        {
            currentValue = thresholdValue;
        }
        progressBar.value = currentValue / thresholdValue;
    }

    public void PlayAchievementAnimation(System.Action completion)
    {
        // Only one achievement animation can play per view. Later calls return without invoking
        // completion.
        if (ssMotionView != null)
        {
            return;
        }
        // One layer above this view, so the animation draws over the gauge.
        ssMotionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, (LayerDefine.LayerDepth)(Layer.LayerDepth + 1));
        Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.AnimationEventResult, (_asset) =>
        {
            var ssAnimationAsset = new SsAnimationAsset();
            ssAnimationAsset.Initialize(_asset);
            var rootPrefab = ssAnimationAsset.GetRootPrefab(PartsRootName.CompleteStrokeGauge);
            // completion is optional and runs after the single playback ends.
            ssMotionView.PlayOnce(rootPrefab, achievementAnimationPosition.localPosition, callBack: (_go) =>
            {
                if (completion != null)
                {
                    completion();
                }
            });
        });
    }

    protected override void close()
    {
        if (ssMotionView != null)
        {
            ssMotionView.Close();
        }
    }
}
