/*
 * Story player with a slide-out menu, a skip confirmation, auto-play and a way to hide the UI.
 * Initialize sets up the auto player with auto-play off and then runs the base setup. onAppear
 * points the suspended back key at a skip or suspend dialog, runs the base appear and then turns
 * auto-play on or off from the IsReadSeamless parameter. SetAutoPlaying keeps the auto player, its
 * overlay layer, the button sprites and the screen sleep timeout in step. EndStory turns auto-play
 * off and restores the back key and the sleep setting.
 */
using System;
using System.Collections.Generic;

using GameKit;
using UnityEngine;
using Live2DViewerAction = GameKit.Live2DViewerAction;

public class StoryNormalStyleController : StoryController
{
    /// <summary>
    /// Boolean keys read from controllerParameter.
    /// </summary>
    public static class ParameterKey
    {
        public static readonly string Skippable = "Skippable";
        public static readonly string ReadSeamlessAvailable = "ReadSeamlessAvailable";
        public static readonly string IsReadSeamless = "IsReadSeamless";
    }

    [SerializeField]
    UIPanel autoPlayingViewLayer;
    [SerializeField]
    GameObject menuButtons;
    [SerializeField]
    Transform menuButtonsClosedPosition;
    [SerializeField]
    Transform menuButtonsOpenPosition;
    [SerializeField]
    UISprite menuSprite;
    [SerializeField]
    UIButton menuSkipButton;
    [SerializeField]
    UIButton menuAutoPlayButton;
    [SerializeField]
    UISprite messageWindowStarSprite;

    StoryAutoPlayer autoPlayer;
    bool skippable;
    bool isMenuOpen;
    /// <summary>
    /// The open skip or suspend dialog, or null. OnSkip and OnSuspend use it to toggle between
    /// opening and closing on repeated back-key presses.
    /// </summary>
    DialogView dialogView;

    /// <summary>
    /// Duration passed to both menu slide tweens.
    /// </summary>
    private static readonly float menuAnimationDuration = 0.25f;

    /// <summary>
    /// Sprite names that SetMenuOpen and SetAutoPlaying switch between.
    /// </summary>
    private static readonly string menuBackgroundOpen = "9s_story_menu_open";
    private static readonly string menuBackgroundClosed = "9s_story_menu_closed";
    private static readonly string menuAutoPlayButtonSpriteOn = "btn_story_menu_auto_on";
    private static readonly string menuAutoPlayButtonSpriteOff = "btn_story_menu_auto";
    private static readonly string fastForwardingButtonSpriteNormal = "btn_story_next";
    private static readonly string fastForwardingButtonSpriteGray = "btn_story_next_gray";
    private static readonly string previousButtonSpriteNormal = "btn_story_back";
    private static readonly string previousButtonSpriteGray = "btn_story_back_gray";

    public static string PrefabDirPath { get { return "Prefabs/Story"; } }
    public static string PrefabName { get { return "StoryNormalStyleController"; } }
    /// <summary>
    /// Set only when the skip dialog's action runs, just before EndStory.
    /// </summary>
    public bool IsSkipped { get; private set; }
    public bool IsReadSeamless { get; private set; }

    public override void onAppear()
    {
        // Read here as well as in Initialize; it picks which back-key handler is used.
        skippable = controllerParameter.GetValue<bool>(ParameterKey.Skippable);

        // Suspends the back key and sets its OnSuspend handler: skippable stories get the skip
        // confirmation and the rest get the StorySkipSuspended dialog. EndStory lifts the
        // suspension.
        Service<BackKeyService>.SharedInstance.IsSuspended = true;

        if (skippable)
        {
            Service<BackKeyService>.SharedInstance.OnSuspend = OnSkip;
        }
        else
        {
            Service<BackKeyService>.SharedInstance.OnSuspend = OnSuspend;
        }

        base.onAppear();

        IsReadSeamless = controllerParameter.GetValue<bool>(ParameterKey.IsReadSeamless);
        // Applied after base.onAppear, so a story opened for seamless reading starts in auto-play.
        SetAutoPlaying(IsReadSeamless);
    }

    ///<summary>
    ///ストーリースキップボタンが押されたときの処理
    ///</summary>
    void OnSkip()
    {
        // ダイアログ表示中にスキップサスペンド状態で端末のバックキーが押されて
        // またダイアログを開くという処理が何度も走らないようにする
        if (dialogView == null)
        {
            // The callback given here sets IsSkipped and then calls EndStory.
            dialogView = ShowDialogView(AppLocalization.Dictionary.StorySkipConfirm, null, () => 
            {
                IsSkipped = true;
                EndStory();
            }, null, false, true, false);

        }
        else
        {
            // A second call while the dialog is open closes it and clears the field, so the next
            // call opens a new one.
            dialogView.Close();
            dialogView = null;
        }
    }

    void OnSuspend()
    {
        // ダイアログ表示中にスキップサスペンド状態で端末のバックキーが押されて
        // またこのメソッドが呼ばれてきてダイアログを2度表示するといった処理が何度も走らないようにする
        if (dialogView == null)
        {
            // This dialog gets no callbacks; it only shows the StorySkipSuspended message.
            dialogView = ShowDialogView(AppLocalization.Dictionary.StorySkipSuspended, null, null, null, true);
        }
        else
        {
            dialogView.Close();
            dialogView = null;
        }
    }

    public void OnClickMenu()
    {
        SetMenuOpen(!isMenuOpen);
    }

    /// <summary>
    /// Stops auto-play and also turns off seamless reading.
    /// </summary>
    public void OnClickStopAutoPlay()
    {
        IsReadSeamless = false;
        SetAutoPlaying(false);
    }

    public void OnClickMenuSkip()
    {
        // Auto-play is stopped first, so the auto player is no longer running while the skip
        // dialog is shown.
        SetAutoPlaying(false);
        OnSkip();
    }

    /// <summary>
    /// Runs through an action chain, so the toggle in the last step waits for the seamless-reading
    /// dialog when that dialog is shown. Without seamless reading available, only a tap sound plays
    /// before the toggle. With it available and auto-play running, IsReadSeamless is cleared before
    /// auto-play stops. With it available and auto-play stopped, StoryReadSeamlessView asks first;
    /// either button sets IsReadSeamless and then lets auto-play start.
    /// </summary>
    public void OnClickMenuAutoPlay()
    {
        var actionChain = ActionChainManager.Create(gameObject);

        var readSeamlessAvailable = controllerParameter.GetValue<bool>(ParameterKey.ReadSeamlessAvailable);
        if (readSeamlessAvailable)
        {
            if (autoPlayer.Doing)
            {
                actionChain.Add(() =>
                {
                    CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Tap);
                    IsReadSeamless = false;
                });
            }
            else
            {
                actionChain.Add((Action completion) => 
                {
                    CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Open);

                    var dialog = this.ParentController().PresentModalView<StoryReadSeamlessView>(StoryReadSeamlessView.Prefab, false, true);
                    dialog.Initialize(() =>
                    {
                        IsReadSeamless = true;
                        completion();
                    }, () =>
                    {
                        IsReadSeamless = false;
                        completion();
                    });
                });
            }
        }
        else
        {
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Tap);
        }

        // Toggles against the current state; the menu closes only when auto-play is switched on.
        actionChain.Add(() =>
        {
            var doing = !autoPlayer.Doing;
            SetAutoPlaying(doing);
            if (doing)
            {
                SetMenuOpen(false);
            }
        });

        actionChain.Execute();
    }

    public void OnClickMenuHideUI()
    {
        // Shows all message text, stops auto-play and hides the UI. Then a modal PlainView covers
        // the screen, and a click on its layer brings the UI back and closes the view.
        ShowAllMessage();
        SetAutoPlaying(false);
        HideUI();

        var plainView = PresentModalView<PlainView>(PlainView.Prefab);

        var touchEventListener = TouchEventListener.Get(plainView.Layer.gameObject);
        touchEventListener.onClick += (GameObject go, Vector2 pos) => {
            ShowUI();
            plainView.Close();
        };
    }
        
    /// <summary>
    /// The auto player is created and switched off before base.Initialize runs.
    /// </summary>
    protected override void Initialize(Action<IControllerTransitionStatus> completion)
    {
        skippable = controllerParameter.GetValue<bool>(ParameterKey.Skippable);

        menuSkipButton.isEnabled = skippable;

        ComponentUtil.GetComponent<TouchEventListener>(autoPlayingViewLayer.gameObject);

        // 自動再生
        autoPlayer = ComponentUtil.GetComponent<StoryAutoPlayer>(gameObject);
        autoPlayer.Initialize(this);

        SetAutoPlaying(false);

        base.Initialize(completion);
    }

    public override void ShowUI()
    {
        menuSprite.alpha = 1;
        // The overlay comes back only while auto-play is on, because HideUI always turns it off.
        UIUtil.TrySetActive(autoPlayingViewLayer, autoPlayer.Doing);
        base.ShowUI();
    }

    public override void HideUI()
    {
        menuSprite.alpha = 0;
        UIUtil.TrySetActive(autoPlayingViewLayer, false);
        base.HideUI();
    }
   
    /// <summary>
    /// Slides the menu buttons along X to the open or closed anchor, easing out-back when opening
    /// and in-back when closing.
    /// </summary>
    private void SetMenuOpen(bool open)
    {
        isMenuOpen = open;

        if (isMenuOpen)
        {
            menuSprite.SetSprite(menuBackgroundOpen);
            Back.EaseOutBack(TweenX.Add(menuButtons, menuAnimationDuration, menuButtonsOpenPosition.localPosition.x));
        }
        else
        {
            menuSprite.SetSprite(menuBackgroundClosed);
            Back.EaseInBack(TweenX.Add(menuButtons, menuAnimationDuration, menuButtonsClosedPosition.localPosition.x));
        }
    }

    protected override void EndStory()
    {
        // Restores the system sleep setting and lifts the back-key suspension before the base ends
        // the story.
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        Service<BackKeyService>.SharedInstance.IsSuspended = false;
        SetAutoPlaying(false);
        base.EndStory();
    }

    /// <summary>
    /// While auto-play is on, the fast-forward and previous buttons show gray sprites, the
    /// message-window star is hidden and the screen never sleeps. Turning it off reverses each of
    /// these.
    /// </summary>
    private void SetAutoPlaying(bool autoPlaying)
    {
        autoPlayer.Doing = autoPlaying;

        UIUtil.TrySetActive(autoPlayingViewLayer, autoPlaying);

        menuAutoPlayButton.normalSprite = autoPlaying ? menuAutoPlayButtonSpriteOn : menuAutoPlayButtonSpriteOff;

        UIUtil.TrySetActive(messageWindowStarSprite, !autoPlaying);

        fastForwardingButton.normalSprite = autoPlaying ? fastForwardingButtonSpriteGray : fastForwardingButtonSpriteNormal;
        previousButton.normalSprite = autoPlaying ? previousButtonSpriteGray : previousButtonSpriteNormal;

        Screen.sleepTimeout = autoPlaying ? SleepTimeout.NeverSleep : SleepTimeout.SystemSetting;
    }
}
