/*
 * Plays a story's title transition. The title labels are filled, and three views are stacked at
 * consecutive layers starting at this view's layer: a black cover, a motion view and a text view.
 * The label panel moves into the top view and fades in while a preloaded popup animation plays
 * once in the motion view. That animation's start_fade_labels callback fades the labels out, and
 * completion runs when playback ends. close shuts all three views.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class StoryTitleTransitionView : PlainView
{
    [SerializeField] private UIPanel textPanel;
    [SerializeField] private UILabel title;
    [SerializeField] private UILabel subTitle;

    private class PartsRootName
    {
        public static readonly string EventAppearMini = "produce_event_appear_mini";
    }

    private class ObjectName
    {
        public static readonly string EventAppearMiniTitle = "NewCell_11";
        public static readonly string CharacterName = "p_event_characterName";
        public static readonly string StoryName = "p_event_storyName";
    }

    private class CallbackKey
    {
        public static readonly string StartFadeLabels = "start_fade_labels";
    }

    /// <summary>
    /// Durations in seconds for the label fade-in at start and the fade-out triggered by the
    /// animation.
    /// </summary>
    private static readonly float fadeInLabelsDuration = 0.333f;
    private static readonly float fadeOutLabelsDuration = 0.430f;

    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Story/StoryTitleTransitionView"); }
    }

    private BlackCoverView blackCoverView = null;
    private SsMotionView motionView = null;
    private PlainView textView = null;

    public void Play(Story story, System.Action completion)
    {
        title.TrySetText(story.Title);
        subTitle.TrySetText(story.SubTitle);

        blackCoverView = this.ParentController().AddView<BlackCoverView>(BlackCoverView.Prefab, (LayerDefine.LayerDepth)Layer.LayerDepth);
        motionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, (LayerDefine.LayerDepth)(Layer.LayerDepth + 1));
        textView = this.ParentController().AddView<PlainView>(PlainView.Prefab, (LayerDefine.LayerDepth)(Layer.LayerDepth + 2));

        // Reparenting puts the labels on the text view's layer above the motion view. Z is reset
        // so the panel sits at its new parent's depth.
        textPanel.gameObject.BelongToParentGameObject(textView.gameObject);
        textPanel.gameObject.LocalPositionAtZ(0f);
        TweenAlpha.Begin(textPanel.gameObject, fadeInLabelsDuration, 1f);

        Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.AnimationEventPopup, (_asset) => 
        {
            var rootPrefab = _asset.GetObject<GameObject>(PartsRootName.EventAppearMini).GetComponent<Script_SpriteStudio_Root>();
            var instance = motionView.PlayOnce(rootPrefab, Vector3.zero, callBack: (_go) =>
            {
                // completion is invoked without a null check, so callers must pass one.
                completion.Invoke();
            });
            var nameObjectMap = instance.GetNameObjectMap();
            // Hides the animation's own title node, so only this view's labels show the text.
            nameObjectMap[ObjectName.EventAppearMiniTitle].TrySetActive(false);
            var delegateDictionary = new Dictionary<string, System.Action>();
            // The fade-out is tied to the instance firing this key rather than to a fixed delay.
            delegateDictionary.Add(CallbackKey.StartFadeLabels, () =>
            {
                TweenAlpha.Begin(textPanel.gameObject, fadeOutLabelsDuration, 0f);
            });
            instance.SetCallBack(delegateDictionary);
        });
    }

    protected override void close()
    {
        if (blackCoverView != null)
        {
            blackCoverView.Close();
        }
        if (motionView != null)
        {
            motionView.Close();
        }
        if (textView != null)
        {
            textView.Close();
        }
        
    }
}
