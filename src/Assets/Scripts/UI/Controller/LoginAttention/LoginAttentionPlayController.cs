/*
 * Plays one day of a login event. onWillAppear reads the day data, the asset dictionary and the
 * history flag from the controller parameter, merges the preloaded Live2D main motion asset into
 * that dictionary, and builds a white cover transition and a SpriteStudio motion view. Play then
 * queues an ActionChainManager chain: an optional eye-catch, a login bonus dialog unless replaying
 * as history, a cover transition, an optional TV-style story with telops, and the caller's
 * completion. Play relies on the fields set in onWillAppear, so it must be called after the
 * controller has appeared.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// ログインイベントの再生コントローラー
/// </summary>
public class LoginAttentionPlayController : AppPrefabController
{
    /// <summary>
    /// Keys the caller uses to fill the ControllerParameter that onWillAppear reads.
    /// </summary>
    public class ParameterKey
    {
        /// <summary>
        /// The key is the simple type name, so renaming the type changes the key on both the
        /// reading and writing side.
        /// </summary>
        public static readonly string LoginAttentionOneDay = typeof(LoginAttentionOneDay).Name;
        public static readonly string Assets = "Assets";
        public static readonly string IsPlayAsHistory = "IsPlayAsHistory";
    }
    public static string PrefabDirPath
    {
        get { return "Prefabs/LoginAttention"; }
    }
    public static string PrefabName
    {
        get { return "LoginAttentionPlayController"; }
    }

    private LoginAttentionOneDay loginAttentionOneDay;

    /// <summary>
    /// Asset dictionary from the caller, passed on to the eye-catch view, the bonus dialog and the
    /// story controller.
    /// </summary>
    private Dictionary<string, Asset> assets;

    /// <summary>
    /// When true, Play skips the login bonus dialog step.
    /// </summary>
    private bool isPlayAsHistory;

    [SerializeField]
    private Transform storyTelopPosition;

    private PlainView touchDefenseView;

    private WhiteTransitionAnimator transitionAnimator;

    /// <summary>
    /// animationView plays roots that PartsRootName picks out of animationAsset; both are set up in
    /// onWillAppear before Play can use them.
    /// </summary>
    private SsMotionView animationView;
    private SsAnimationAsset animationAsset;

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        loginAttentionOneDay = controllerParameter.GetValue<LoginAttentionOneDay>(ParameterKey.LoginAttentionOneDay);
        assets = controllerParameter.GetValue<Dictionary<string, Asset>>(ParameterKey.Assets);
        isPlayAsHistory = controllerParameter.GetValue<bool>(ParameterKey.IsPlayAsHistory);

        Asset mainmotionAsset = Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Live2DMainmotions);
        // Adds the main motion asset under its preload code, so consumers of this dictionary can
        // look it up there too.
        assets.Merge(PreloadAssetCodes.Live2DMainmotions, mainmotionAsset);

        // The cover sits on layer L9, the motion view on L7, and the eye-catch and speaker telops
        // on L5.
        transitionAnimator = gameObject.AddComponent<WhiteTransitionAnimator>();
        transitionAnimator.Initialize(LayerDefine.LayerDepth.SecondUILayerL9);
        animationView = this.AddView<SsMotionView>(SsMotionView.Prefab, LayerDefine.LayerDepth.SecondUILayerL7);

        animationAsset = new SsAnimationAsset();
        animationAsset.Initialize(assets.Asset(loginAttentionOneDay.AnimationAssetCode));

        // Setup is synchronous, so the transition is reported complete immediately.
        completion(ControllerTransitionStatus.Completed);
    }

    public override void onAppear()
    {
        // The view is added to the root controller rather than to this one, so OnDisappear has to
        // close it explicitly.
        touchDefenseView = AppApplication.RootController.AddView<PlainView>(PlainView.Prefab, LayerDefine.LayerDepth.SecondBackGroundLayerL1);
        ComponentUtil.GetComponent<TouchEventListener>(touchDefenseView.Layer.gameObject);
    }

    public override void OnDisappear()
    {
        if (touchDefenseView != null)
        {
            touchDefenseView.Close();
        }
    }

    /// <summary>
    /// Steps are queued only when their data is present and run in the order added; each hands
    /// control on by calling its _completion. No step uncovers the screen after the final cover, so
    /// the caller's completion runs with the white cover still shown.
    /// </summary>
    public void Play(Action completion)
    {
        // Captured by later steps; it stays null when the eye-catch step is skipped, which is why
        // the cover step checks it.
        LoginAttentionEyeCatchView eyeCatchView = null;

        ActionChainManager action = ActionChainManager.Create(gameObject);

        if (!string.IsNullOrEmpty(loginAttentionOneDay.EyeCatchTextureAssetCode))
        {
            action.Add((_completion) =>
            {
                eyeCatchView = this.PresentModalView<LoginAttentionEyeCatchView>(LoginAttentionEyeCatchView.Prefab, LayerDefine.LayerDepth.SecondUILayerL5);
                // This step finishes only when the eye-catch view invokes the callback given here.
                eyeCatchView.Initialize(loginAttentionOneDay.EyeCatchTextureAssetCode, assets, () => { _completion(); });

                Script_SpriteStudio_Root root = animationAsset.GetRootPrefab(PartsRootName.EyeCatchAppear);
                // Touch on the eye-catch is enabled only once the appear animation ends; the null
                // check guards the case where the view is already gone.
                animationView.PlayOnce(root, Vector3.zero, true, (_go) =>
                {
                    if (eyeCatchView != null)
                    {
                        eyeCatchView.EnableTouchScreen();
                    }
                });
            });
        }

        // 閲覧時以外はログインボーナスを表示
        if (!isPlayAsHistory && loginAttentionOneDay.Bonus != null)
        {
            action.Add((_completion) =>
            {
                ShowBonusDialog(loginAttentionOneDay.Bonus, _completion);
            });
        }

        // 表示を切り替える
        action.Add((_completion) =>
        {
            // The eye-catch is closed only after the screen is fully covered, so its removal is
            // hidden.
            transitionAnimator.PlayToCover(() =>
            {
                if (eyeCatchView != null)
                {
                    eyeCatchView.Close();
                }
                _completion();
            });
        });

        if (loginAttentionOneDay.Story != null)
        {
            action.Add((_completion) =>
            {
                ControllerParameter parameter = new ControllerParameter();
                parameter.Add(StoryController.ParameterKey.Story, loginAttentionOneDay.Story);
                parameter.Add(StoryController.ParameterKey.Assets, assets);
                parameter.Add(StoryController.ParameterKey.IsDataSet, true);

                GameObject storyTelopObject = null;
                LoginAttentionStorySpeakerTelopsView speakerTelopsView = null;

                // The story controller is added with no loading view; its callbacks are wired as
                // soon as it is created.
                AppApplication.AddController<StoryTVStyleController>(parameter, (_controller) =>
                {
                    var controller = _controller as StoryTVStyleController;
                    controller.OnReadyToPlayStory = () =>
                    {
                        // The story starts while still covered; the cover is lifted afterwards and
                        // the story telop plays at the serialized storyTelopPosition.
                        controller.PlayStory();

                        transitionAnimator.PlayFromCover(() =>
                        {
                            Script_SpriteStudio_Root root = animationAsset.GetRootPrefab(PartsRootName.StoryTelop);
                            // The returned object is kept so the completion handler can destroy
                            // it.
                            storyTelopObject = animationView.PlayOnce(root, (Vector2)storyTelopPosition.localPosition, false, null);
                        });
                    };
                    // Each new message closes the previous speaker telop view and opens a new one
                    // only if that message has speaker telops.
                    controller.OnStartMessage = (_message) =>
                    {
                        if (speakerTelopsView != null)
                        {
                            speakerTelopsView.Close();
                        }

                        if (_message != null && !ListUtil.IsNullOrEmpty(_message.SpeakerTelops))
                        {
                            speakerTelopsView = this.AddView<LoginAttentionStorySpeakerTelopsView>(LoginAttentionStorySpeakerTelopsView.Prefab, LayerDefine.LayerDepth.SecondUILayerL5);
                            speakerTelopsView.Initialize(_message.SpeakerTelops);
                        }
                    };
                    // When the story ends, touches are disabled, the screen is covered again, the
                    // telops are cleaned up and the story controller is removed before the chain
                    // continues.
                    controller.completion = () =>
                    {
                        controller.SetTouchable(false);

                        transitionAnimator.PlayToCover(() =>
                        {
                            if (storyTelopObject != null)
                            {
                                UnityEngine.Object.Destroy(storyTelopObject);
                            }
                            if (speakerTelopsView != null)
                            {
                                speakerTelopsView.Close();
                            }
                            AppApplication.RemoveController(controller);

                            _completion();
                        });
                    };
                }, true, Loading.LoadingViewType.None);
            });
        }

        // This final step uses the parameterless Add overload; completion may be null.
        action.Add(() =>
        {
            if (completion != null)
            {
                completion();
            }
        });

        action.Execute();
    }

    /// <summary>
    /// Shows a modal received-content dialog with localized title format and message, plays the
    /// open sound, and resumes the chain only when the dialog closes.
    /// </summary>
    private void ShowBonusDialog(Content content, Action completion)
    {
        ContentReceivedDialogView dialog = this.PresentModalView <ContentReceivedDialogView> (ContentReceivedDialogView.Prefab, true, true);
        var titleFormat = AppLocalization.Dictionary.LoginBonusDialogTitleFormat;
        var message = AppLocalization.Dictionary.LoginBonusDialogMessage;
        dialog.Initialize(assets, content, titleFormat, message);
        dialog.AddOnCloseDelegate((_layer) =>
        {
            completion();
        });
        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Open);
    }

    /// <summary>
    /// アニメーション内のグローバルパーツのルート名
    /// </summary>
    private class PartsRootName
    {
        public static readonly string EyeCatchAppear = "1_login_cd";
        public static readonly string StoryTelop = "2_telop";
    }
}
