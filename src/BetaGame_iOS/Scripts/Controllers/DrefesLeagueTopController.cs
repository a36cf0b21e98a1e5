/*
 * Builds a top screen for a league and an event from one DrefesLeagueTopResponse. onWillAppear
 * fetches that response, preloads the battle assets and sets the background, and onAppear then
 * builds the buttons, the speaker footer, one detail panel and an optional dialog or rule view
 * from the stored field. The same test, an event in its battle period that the user has joined,
 * decides the detail panel, the footer message and whether the league button is grayed. When it
 * holds, the event takes priority over the league. Click handlers open other controllers with the
 * league or event id, and one handler loads rule images from the server on demand.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class DrefesLeagueTopController : AppPrefabController
{
    public static string PrefabDirPath { get { return "Prefabs/DrefesLeague"; } }
    public static string PrefabName { get { return "DrefesLeagueTopController"; } }
    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMLiveBackstage; } }

    [SerializeField] private UIButton drefesLeagueButton;
    [SerializeField] private UITexture drefesLeagueGrayButton;
    [SerializeField] private DrefesFreeBattleCountView drefesLeagueFreeBattleCountView;
    [SerializeField] private DrefesLeagueDetailView drefesLeagueDetailView;
    [SerializeField] private UIButton drefesEventButton;
    [SerializeField] private UITexture drefesEventGrayButton;
    [SerializeField] private UIButton drefesEventApplicationPeriodButton;
    [SerializeField] private UITexture drefesEventApplicationPeriodEndedButton;
    [SerializeField] private UIButton drefesEventAppliedButton;
    [SerializeField] private UIButton drefesEventBonusReceivableButton;
    [SerializeField] private DrefesFreeBattleCountView drefesEventFreeBattleCountView;
    [SerializeField] private DrefesEventDetailView drefesEventDetailView;

    /// <summary>
    /// Stored in onWillAppear and read by every later method with no null check on the field
    /// itself. Each read of DrefesEventUser.Joined assumes DrefesEventUser is set whenever
    /// DrefesEvent is non-null, and in UpdateButtons also when it is reached.
    /// </summary>
    private DrefesLeagueTopResponse response;
    /// <summary>
    /// A new asset is created on each UpdateSpeakerAnimation call and given to the footer view.
    /// </summary>
    private SsAnimationAsset liveSpeakerAnimationAsset;

    /// <summary>
    /// Three asynchronous steps run in a chain: the server request, the preload switch for the
    /// BeforeBattle list, then the Background28 texture. completion is also passed as the second
    /// callback of the first two steps, and Completed is reported only after the background texture
    /// is set.
    /// </summary>
    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        DrefesLeagueTopRequest request = new DrefesLeagueTopRequest();
        CommunicateServerOnWillAppear(request, (ServerResponse _response) =>
        {
            response = _response as DrefesLeagueTopResponse;
            Service<PreloadAssetService>.SharedInstance.SwitchOnWillAppear(PreloadAssetCodeLists.BeforeBattle, (Dictionary<string, Asset> preloadAssetMap) =>
            {
                Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Background28, (Asset _asset) =>
                {
                    this.SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());
                    completion(ControllerTransitionStatus.Completed);
                });
            }, completion);
        }, completion);
    }

    public override void onAppear()
    {
        // Clears the transition history and binds the back key to switching to MapController.
        this.ClearTransitionHistory();
        Service<BackKeyService>.SharedInstance.AddControllerType(() =>
        {
            AppApplication.SwitchController<MapController>();
        });

        // The footer is built after the buttons. Both read only the response, so their order does
        // not change what is shown.
        this.UpdateButtons();
        this.UpdateSpeakerAnimation();

        // Both panels start hidden. At most one is shown, and neither is when there is no joined
        // event battle and DrefesLeague is null.
        UIUtil.TrySetActive(this.drefesLeagueDetailView, false);
        UIUtil.TrySetActive(this.drefesEventDetailView, false);
        if (this.response.DrefesEvent != null && this.response.DrefesEvent.InBattlePeriod && this.response.DrefesEventUser.Joined)
        {
            this.drefesEventDetailView.Initialize(this.response.DrefesEvent, this.response.DrefesEventUser, this.response.DrefesLeagueUser, this.response.AssetDictionary);
            UIUtil.TrySetActive(this.drefesEventDetailView, true);
        }
        else if (this.response.DrefesLeague != null)
        {
            this.drefesLeagueDetailView.Initialize(this.response.DrefesLeagueUser, this.response.NextLeagueBonus, this.response.HasNextLeague, this.response.IsTwicePoint, this.response.AssetDictionary);
            UIUtil.TrySetActive(this.drefesLeagueDetailView, true);
        }

        // If AppMessage is set, the dialog is shown and the rule view is skipped, even when rule
        // image codes are present.
        if (this.response.AppMessage != null)
        {
            this.ShowDialogView(this.response.AppMessage, null, null, null, true, false, false);
        }
        else if (this.response.RuleImageAssetCodes != null && this.response.RuleImageAssetCodes.Count > 0)
        {
            EventRuleView view = this.PresentModalView<EventRuleView>(EventRuleView.Prefab, true, true);
            view.Initialize(this.response.RuleImageAssetCodes, this.response.AssetDictionary, AppLocalization.Dictionary.DrefesEventRuleUrl);
        }
    }

    private void UpdateSpeakerAnimation()
    {
        this.liveSpeakerAnimationAsset = new SsAnimationAsset();
        this.liveSpeakerAnimationAsset.Initialize(SsAnimationAsset.AnimationPathes.LiveSpeaker);
        // A new footer view is added at UILayerL9 on each call.
        LiveFooterView liveFooter = this.AddView<LiveFooterView>(LiveFooterView.Prefab, LayerDefine.LayerDepth.UILayerL9);
        string message = string.Empty;
        // Example: a league with no joined event battle and RemainingFreeBattleCount of 3 gives
        // the league message followed by the free-battle format filled with 3. With neither an
        // event battle nor a league, the text is only the free-battle part, or an empty string
        // when the count is 0.
        if (this.response.DrefesEvent != null && this.response.DrefesEvent.InBattlePeriod && this.response.DrefesEventUser.Joined)
        {
	        message = AppLocalization.Dictionary.DrefesLeagueTopEventHeldMessage;
        }
        else if (this.response.DrefesLeague != null)
        {
	        message = AppLocalization.Dictionary.DrefesLeagueTopLeagueHeldMessage;
        }
        if (this.response.RemainingFreeBattleCount > 0)
        {
	        message += string.Format(AppLocalization.Dictionary.DrefesLeagueFreeLpMessageFormat, this.response.RemainingFreeBattleCount);
        }
        liveFooter.MessageLabel.text = message;
        liveFooter.Initialize(this.liveSpeakerAnimationAsset, true);
    }

    private void UpdateButtons()
    {
        // Every button and count view is hidden first, so each branch below only turns on what it
        // needs.
        UIUtil.TrySetActive(this.drefesLeagueButton, false);
        UIUtil.TrySetActive(this.drefesLeagueGrayButton, false);
        UIUtil.TrySetActive(this.drefesLeagueFreeBattleCountView, false);
        UIUtil.TrySetActive(this.drefesEventButton, false);
        UIUtil.TrySetActive(this.drefesEventGrayButton, false);
        UIUtil.TrySetActive(this.drefesEventApplicationPeriodButton, false);
        UIUtil.TrySetActive(this.drefesEventApplicationPeriodEndedButton, false);
        UIUtil.TrySetActive(this.drefesEventAppliedButton, false);
        UIUtil.TrySetActive(this.drefesEventBonusReceivableButton, false);
        UIUtil.TrySetActive(this.drefesEventFreeBattleCountView, false);

        // The league button is grayed when there is no league, or when a joined event battle is
        // running. In that second case the event button carries the free-battle count instead.
        // Both count views can never be shown together, because the event count needs that same
        // joined battle state.
        if (this.response.DrefesLeague == null || (this.response.DrefesEvent != null && this.response.DrefesEvent.InBattlePeriod && this.response.DrefesEventUser.Joined))
        {
            UIUtil.TrySetActive(this.drefesLeagueGrayButton, true);
        }
        else
        {
            UIUtil.TrySetActive(this.drefesLeagueButton, true);
            if (this.response.RemainingFreeBattleCount > 0)
            {
                UIUtil.TrySetActive(this.drefesLeagueFreeBattleCountView, true);
                this.drefesLeagueFreeBattleCountView.Initialize(this.response.RemainingFreeBattleCount);
            }
        }

        // Event states are tested in order. Outside the event period the button is gray. In the
        // application period it is applied or apply. In the battle period it is the event button
        // or ended. Any other time inside the event period, it is bonus receivable if joined,
        // otherwise ended. The application test comes before the battle test, so it wins if both
        // flags are true.
        if (this.response.DrefesEvent == null || !this.response.DrefesEvent.InEventPeriod)
        {
            UIUtil.TrySetActive(this.drefesEventGrayButton, true);
        }
        else if (this.response.DrefesEvent.InApplicationPeriod)
        {
            if (this.response.DrefesEventUser.Joined)
            {
                UIUtil.TrySetActive(this.drefesEventAppliedButton, true);
            }
            else
            {
                UIUtil.TrySetActive(this.drefesEventApplicationPeriodButton, true);
            }
        }
        else if (this.response.DrefesEvent.InBattlePeriod)
        {
            if (this.response.DrefesEventUser.Joined)
            {
                UIUtil.TrySetActive(this.drefesEventButton, true);
                if (this.response.RemainingFreeBattleCount > 0)
                {
                    UIUtil.TrySetActive(this.drefesEventFreeBattleCountView, true);
                    this.drefesEventFreeBattleCountView.Initialize(this.response.RemainingFreeBattleCount);
                }
            }
            else
            {
                UIUtil.TrySetActive(this.drefesEventApplicationPeriodEndedButton, true);
            }
        }
        else
        {
            if (this.response.DrefesEventUser.Joined)
            {
                UIUtil.TrySetActive(this.drefesEventBonusReceivableButton, true);
            }
            else
            {
                UIUtil.TrySetActive(this.drefesEventApplicationPeriodEndedButton, true);
            }
        }
    }

    public void OnClickLeagueDetailButton()
    {
        // Passes the league id from the response under the key of DrefesLeagueDetailController.
        ControllerParameter param = CreateControllerParameterAddedReturnAction(null);
        param.Add(DrefesLeagueDetailController.ParameterKey.DrefesLeagueId, this.response.DrefesLeague.Id);
        AppApplication.SwitchController<DrefesLeagueDetailController>(param);
    }

    public void OnClickLeagueButton()
    {
        // Does nothing when there is no league, so a click has no effect without one.
        if (this.response.DrefesLeague != null)
        {
            ControllerParameter param = CreateControllerParameterAddedReturnAction(null);
            param.Add(DrefesLeagueRivalsController.ParameterKey.DrefesLeagueId, this.response.DrefesLeague.Id);
            AppApplication.SwitchController<DrefesLeagueRivalsController>(param);
        }
    }

    public void OnClickEventButton()
    {
        if (this.response.DrefesEvent != null)
        {
            ControllerParameter param = CreateControllerParameterAddedReturnAction(null);
            param.Add(DrefesEventApplyController.ParameterKey.DrefesEventId, this.response.DrefesEvent.Id);
            // Only a user who has not joined during the application period goes to the apply
            // screen. Every other event state opens the detail controller with the same parameter,
            // keyed by DrefesEventApplyController's id key.
            if (this.response.DrefesEvent.InApplicationPeriod && !this.response.DrefesEventUser.Joined)
            {
                AppApplication.SwitchController<DrefesEventApplyController>(param);
            }
            else
            {
                AppApplication.SwitchController<DrefesEventDetailController>(param);
            }
        }
    }

    public void OnClickAboutDrefes()
    {
        // Opens the localized rule URL through BrowserService, with no callback.
        Service<BrowserService>.SharedInstance.OpenURL(AppLocalization.Dictionary.DrefesRuleUrl, (Action)null, true);
    }

    public void OnClickAboutDrefesEvent()
    {
        // Fetches the rule images from the server on each click while showing the mini loading
        // view. The local response hides the field of the same name, so the stored top response is
        // left unchanged.
        DrefesEventRuleRequest request = new DrefesEventRuleRequest(DrefesEventRuleRequest.ParameterKey.Top);
        this.CommunicateServer(request, Loading.LoadingViewType.Mini, (ServerResponse _response) =>
        {
            DrefesEventRuleResponse response = _response as DrefesEventRuleResponse;
            EventRuleView view = this.PresentModalView<EventRuleView>(EventRuleView.Prefab, true, true);
            view.Initialize(response.ImageAssetCodes, response.AssetDictionary, AppLocalization.Dictionary.DrefesEventRuleUrl);
        });
    }
}
