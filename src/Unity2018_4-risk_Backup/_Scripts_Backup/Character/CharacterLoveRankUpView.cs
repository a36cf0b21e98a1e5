/*
 * Plays the affection rank-up effect: a dark cover, a twinkle effect and a sprite animation
 * stacked on the parent controller. The rank, character name and bonus labels ride on named parts
 * of the animation. Play runs two chained steps: the first loads the preloaded animation asset
 * asynchronously, and the second builds the views, wires the callbacks and fills the labels.
 * Closing goes through the back-key service, so the back key and the on-screen button share one
 * close path. That path tears down the three views and calls completion.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class CharacterLoveRankUpView : PlainView
{
    [SerializeField]
    UIPanel loveRankPanel;
    [SerializeField]
    UILabel loveRankLabel;
    [SerializeField]
    UILabel loveRankCharacterText;
    [SerializeField]
    UILabel loveRankBonusText;
    [SerializeField]
    UILabel loveRankSubText;
    [SerializeField]
    UISprite loveRankButton;

    /// <summary>
    /// Fade-in time of the black cover, passed to Fade below.
    /// </summary>
    static readonly float blackCoverFadeInDuration = 0.16667f;
    SsAnimationAsset animationAsset;
    SsMotionView ssMotionView;
    BlackCoverView blackCoverView;
    TwinkleView twinkleView;

    class PartsRootName
    {
        public static readonly string LoveRankUp = "rankup_affection";
    }

    class AnimationKey
    {
        public static readonly string AppearRankPop = "appear_rankpop";
    }

    /// <summary>
    /// Part names looked up in nameObjectMap; each must exist in the animation or the lookup throws
    /// KeyNotFoundException.
    /// </summary>
    class ObjectName
    {
        public static readonly string LoveRankPanel = "p_panel";
        public static readonly string LoveRankText = "p_rank_text";
        public static readonly string LoveRankCharacterText = "p_text_aff_character";
        public static readonly string LoveRankBonusText = "p_text_aff_bonus";
        public static readonly string LoveRankSubText = "p_text_sub";
        public static readonly string LoveRankButtonPosition = "p_btn_position";
        public static readonly string LoveRankRotateRight = "p_rotate_light";
    }

    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Character/CharacterLoveRankUpView"); }
    }

    void Start()
    {
        // Hidden until the animation reaches the AppearRankPop key.
        GameKit.UIUtil.TrySetActive(loveRankPanel, false);
    }

    public void Play(UserCharacterLove userCharacterLove, Action completion)
    {
        ActionChainManager actionChain = ActionChainManager.Create(gameObject);
        // Asynchronous step: the chain waits for _completion, so animationAsset is set before the
        // next step reads it.
        actionChain.Add((_completion) =>
        {
            Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.AnimationLoveRankup, (_asset) =>
            {
                animationAsset = new SsAnimationAsset();
                animationAsset.Initialize(_asset);
                _completion();
            });
        });
        actionChain.Add(() =>
        {
            // Depths −3, −2 and −1 relative to the layer depth stack the cover under the twinkle,
            // and the twinkle under the animation.
            blackCoverView = this.ParentController().AddView<BlackCoverView>(BlackCoverView.Prefab, Layer.LayerDepth - 3);
            blackCoverView.Fade(blackCoverFadeInDuration, 0f, 0.8f, null);

            twinkleView = this.ParentController().AddView<TwinkleView>(TwinkleView.Prefab, Layer.LayerDepth - 2);
            ssMotionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, Layer.LayerDepth - 1);
            Script_SpriteStudio_Root ssRoot = animationAsset.GetRootPrefab(PartsRootName.LoveRankUp);
            // The close action and button listener are wired only inside this callback, so neither
            // the back key nor the button can close anything before the animation calls back.
            GameObject ssObject = ssMotionView.PlayOnce(ssRoot, Vector3.zero, false, (_go) =>
            {
                Action close = () =>
                {
                    GameKit.UIUtil.TrySetActive(loveRankPanel, false);
                    if (twinkleView != null)
                    {
                        twinkleView.Close();
                    }
                    if (ssMotionView != null)
                    {
                        ssMotionView.Close();
                    }
                    if (blackCoverView != null)
                    {
                        blackCoverView.Close();
                    }
                    // completion may be null.
                    if (completion != null) completion();
                };
                Service<BackKeyService>.SharedInstance.AddViewType(close);
                TouchEventListener listener = ComponentUtil.GetComponent<TouchEventListener>(loveRankButton.gameObject);
                // Tapping the button runs the back-key service, which runs the close action
                // registered just above.
                listener.onClick += (_go2, _pos) =>
                {
                    Service<BackKeyService>.SharedInstance.Execute();
                };
            });
            // Run by the animation at the AppearRankPop key: shows the panel, starts the twinkle
            // rotation and plays the level-up sound.
            Dictionary<string, Action> actionMap = new Dictionary<string, Action>()
            {
                {
                    AnimationKey.AppearRankPop, () =>
                    {
                        GameKit.UIUtil.TrySetActive(loveRankPanel, true);
                        twinkleView.StartRotation();
                        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.LevelUpUser);
                    }
                },
            };
            SsMotionUtil.SetCallBack(ssObject, actionMap);
            Dictionary<string, GameObject > nameObjectMap = SsMotionUtil.GetNameObjectMap(ssObject);
            // Each widget follows the transform of its named animation part.
            ComponentUtil.GetComponent<TransformBinder>(loveRankPanel.gameObject).Bind(nameObjectMap[ObjectName.LoveRankPanel]);
            ComponentUtil.GetComponent<TransformBinder>(loveRankLabel.gameObject).Bind(nameObjectMap[ObjectName.LoveRankText]);
            ComponentUtil.GetComponent<TransformBinder>(loveRankCharacterText.gameObject).Bind(nameObjectMap[ObjectName.LoveRankCharacterText]);
            ComponentUtil.GetComponent<TransformBinder>(loveRankBonusText.gameObject).Bind(nameObjectMap[ObjectName.LoveRankBonusText]);
            ComponentUtil.GetComponent<TransformBinder>(loveRankSubText.gameObject).Bind(nameObjectMap[ObjectName.LoveRankSubText]);
            ComponentUtil.GetComponent<TransformBinder>(loveRankButton.gameObject).Bind(nameObjectMap[ObjectName.LoveRankButtonPosition]);
            ComponentUtil.GetComponent<TransformBinder>(twinkleView.gameObject).Bind(nameObjectMap[ObjectName.LoveRankRotateRight]);
            GameKit.UIUtil.TrySetText(loveRankLabel, userCharacterLove.Rank.ToString());
            // The texts are filled right after the animation starts, while the panel is still
            // hidden.
            GameKit.UIUtil.TrySetText(loveRankCharacterText, string.Format(AppLocalization.Dictionary.QuestEventLoveRankUpCharacterTextLabel, GameKit.SingletonInstance<CharacterNameCatalog>.SharedInstance.GetFirstName(userCharacterLove.CharacterId)));
            GameKit.UIUtil.TrySetText(loveRankBonusText, string.Format(AppLocalization.Dictionary.QuestEventLoveRankUpBonusTextLabel, userCharacterLove.BonusName));
            GameKit.UIUtil.TrySetText(loveRankSubText, AppLocalization.Dictionary.QuestEventLoveRankUpSubTextLabel);
        });
        actionChain.Execute();
    }
}
