/*
 * Shows one event's details and the current user's standing in it, and routes to the screens that
 * follow. onWillAppear loads the detail response and switches the preloaded assets to the
 * pre-battle list before completing. onAppear binds the event, user and grade views and sets the
 * two bonus badges. It then picks which messages and ranking label to show from the event's period
 * flags and the user's state. Finally it shows either a server message or the rule images. Click
 * handlers guard on the same period and joined flags, then either send a cancel request, switch to
 * the bonus menu or rivals controller with a return action, or open rule pages.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class DrefesEventDetailController : AppPrefabController
{
    #region Class

    public class ParameterKey
    {
        public static readonly string DrefesEventId = "DrefesEventId";
    }

    #endregion

    #region UI
    [SerializeField] DrefesEventViewModel drefesEventViewModel;
    [SerializeField] DrefesEventUserViewModel drefesEventUserViewModel;
    [SerializeField] DrefesEventGradeViewModel drefesEventGradeViewModel;
    [SerializeField] NavigationButton rivalsButton;
    [SerializeField] NavigationButton cancelButton;
    [SerializeField] IconBadge pointBonusIconBadge;
    [SerializeField] IconBadge rankingBonusIconBadge;
    [SerializeField] UILabel rankingRestrictedMessage;
    [SerializeField] UILabel rankingNotBeganLabel;
    [SerializeField] UILabel rankingLabel;

    [SerializeField] GameObject nextBonusContainer;
    [SerializeField] UILabel eventEndedMessage;
    #endregion

    #region Variable

    /// <summary>
    /// The whole response is kept because onAppear reads flags from it that are not copied into
    /// separate fields, such as IsRankingBonusReceivable, UserNotice, AppMessage and
    /// RuleImageAssetCodes.
    /// </summary>
    DrefesEventDetailResponse response;

    DrefesEvent drefesEvent;

    DrefesEventUser drefesEventUser;

    Dictionary<string, Asset> assetDictionary;

    #endregion

    #region Property

    public static string PrefabDirPath
    {
        get
        {
            return "Prefabs/DrefesEvent";
        }
    }

    public static string PrefabName
    {
        get
        {
            return "DrefesEventDetailController";
        }
    }

    protected override string BGMAssetCode
    {
        get { return PreloadAssetCodes.BGMDrefes; }
    }

    #endregion

    #region Controller Life Cycle

    /// <summary>
    /// Completed is reported only after both the detail request and the BeforeBattle preload switch
    /// have called back. The preload map itself is not used.
    /// </summary>
    public override void onWillAppear(GameKit.ControllerParameter controllerParameter, Action<GameKit.IControllerTransitionStatus> completion)
    {
        int drefesEventId = controllerParameter.GetValue<int>(ParameterKey.DrefesEventId);
        var request = new DrefesEventDetailRequest(drefesEventId);
        CommunicateServerOnWillAppear(request, _response =>
        {
            response = _response as DrefesEventDetailResponse;
            drefesEvent = response.DrefesEvent;
            drefesEventUser = response.DrefesEventUser;
            assetDictionary = response.AssetDictionary;

            GameKit.Service<PreloadAssetService>.SharedInstance.SwitchOnWillAppear(PreloadAssetCodeLists.BeforeBattle, (preloadAssetMap) =>
             {
                 completion.Invoke(GameKit.ControllerTransitionStatus.Completed);
             }
             , completion
            );
        }, completion);
    }

    public override void onAppear()
    {
        ClearTransitionHistory();

        // Back-key targets are registered in order: map, then league top.
        GameKit.Service<BackKeyService>.SharedInstance.AddControllerType(() =>
        {
            AppApplication.SwitchController<MapController>();
        });

        GameKit.Service<BackKeyService>.SharedInstance.AddControllerType(() =>
        {
            AppApplication.SwitchController<DrefesLeagueTopController>();
        });

        drefesEventViewModel.BindEntityToView(assetDictionary, drefesEvent);
        drefesEventUserViewModel.BindEntityToView(assetDictionary, drefesEventUser);
        drefesEventGradeViewModel.BindEntityToView(assetDictionary, drefesEventUser.DrefesEventGrade);
        UpdateButtons();

        // The text is reset to empty first, so the badge shows the localized unread text only when
        // a ranking bonus can be received.
        rankingBonusIconBadge.Text = string.Empty;
        if (response.IsRankingBonusReceivable)
        {
            rankingBonusIconBadge.Text = AppLocalization.Dictionary.InfoUnreadBadgeText;
        }

        // The count is read from the notice map under the "point" key. For example, 3 shows "3",
        // while 0 leaves the badge text empty.
        int pointBonusCount = response.UserNotice.DrefesEventNoticeMap.Get("point");
        pointBonusIconBadge.Text = string.Empty;
        if (pointBonusCount > 0)
        {
            pointBonusIconBadge.Text = pointBonusCount.ToString();
        }

        //一端初期化
        GameKit.UIUtil.TrySetActive(nextBonusContainer, false);
        GameKit.UIUtil.TrySetActive(eventEndedMessage, false);
        GameKit.UIUtil.TrySetActive(rankingRestrictedMessage, false);
        GameKit.UIUtil.TrySetActive(rankingLabel, false);
        GameKit.UIUtil.TrySetActive(rankingNotBeganLabel, false);

        // The first group shows at most one element. The ended message appears when the event is
        // in its event period but outside both the application and battle periods. Otherwise the
        // next-bonus container appears when NextBonus exists, and the group can also show nothing.
        if (drefesEvent.InEventPeriod && !drefesEvent.InApplicationPeriod && !drefesEvent.InBattlePeriod)
        {
            GameKit.UIUtil.TrySetActive(eventEndedMessage, true);
        }
        else if (drefesEventUser.NextBonus != null)
        {
            GameKit.UIUtil.TrySetActive(nextBonusContainer, true);
        }

        // The second group shows exactly one of the three ranking labels. The application period
        // takes precedence over the RankingRestricted flag.
        if (drefesEvent.InApplicationPeriod)
        {
            GameKit.UIUtil.TrySetActive(rankingNotBeganLabel, true);
        }
        else if (drefesEvent.RankingRestricted)
        {
            GameKit.UIUtil.TrySetActive(rankingRestrictedMessage, true);
        }
        else
        {
            GameKit.UIUtil.TrySetActive(rankingLabel, true);
        }

        // A server message takes precedence over the rule images. The rule view opens only when
        // the code list is non-null and non-empty.
        if (response.AppMessage != null)
        {
            ShowDialogView(response.AppMessage);
        }
        else if (response.RuleImageAssetCodes != null && response.RuleImageAssetCodes.Count > 0)
        {
            EventRuleView eventRuleView = PresentModalView<EventRuleView>(EventRuleView.Prefab);
            eventRuleView.Initialize(response.RuleImageAssetCodes, response.AssetDictionary, AppLocalization.Dictionary.DrefesEventRuleUrl);
        }
    }
    #endregion

    #region Private Function

    /// <summary>
    /// Both buttons are hidden first and at most one is then shown. Cancel appears for a joined
    /// user in the application period, and rivals for a joined user in the battle period. If both
    /// period flags are true, cancel wins.
    /// </summary>
    void UpdateButtons()
    {
        GameKit.UIUtil.TrySetActive(rivalsButton, false);
        GameKit.UIUtil.TrySetActive(cancelButton, false);

        if (drefesEvent.InApplicationPeriod && drefesEventUser.Joined)
        {
            GameKit.UIUtil.TrySetActive(cancelButton, true);
        }
        else if (drefesEvent.InBattlePeriod && drefesEventUser.Joined)
        {
            GameKit.UIUtil.TrySetActive(rivalsButton, true);
        }
    }

    #endregion

    #region Public Function

    /// <summary>
    /// The application period is checked again on click, so outside it the button does nothing.
    /// </summary>
    public void OnClickCancel()
    {
        if (drefesEvent.InApplicationPeriod)
        {
            var confirmView = PresentModalView<DrefesEventCancelConfirmView>(DrefesEventCancelConfirmView.Prefab);
            confirmView.Initialize(drefesEventUser, () =>
            {
                var request = new DrefesEventCancelRequest(drefesEvent.Id);
                CommunicateServer(request, (_response) =>
                {
                    // After a successful cancel, history is cleared and the map is registered as
                    // the back target before switching to league top.
                    ClearTransitionHistory();
                    GameKit.Service<BackKeyService>.SharedInstance.AddControllerType(() =>
                    {
                        AppApplication.SwitchController<MapController>();
                    });

                    AppApplication.SwitchController<DrefesLeagueTopController>();
                });
            });
        }
    }

    /// <summary>
    /// The parameter comes from CreateControllerParameterAddedReturnAction, with the event and the
    /// menu type added. OnClickRankingBonus differs only in passing RankingBonus as the menu type.
    /// </summary>
    public void OnClickPointBonus()
    {
        GameKit.ControllerParameter controllerParameter = CreateControllerParameterAddedReturnAction();
        controllerParameter[DrefesEventDetailMenuController.ParameterKey.DrefesEvent] = drefesEvent;
        controllerParameter[DrefesEventDetailMenuController.ParameterKey.MenuType] = BonusMenu.MenuType.PointBonus;

        AppApplication.SwitchController<DrefesEventDetailMenuController>(controllerParameter);
    }

    public void OnClickRankingBonus()
    {
        GameKit.ControllerParameter controllerParameter = CreateControllerParameterAddedReturnAction();
        controllerParameter[DrefesEventDetailMenuController.ParameterKey.DrefesEvent] = drefesEvent;
        controllerParameter[DrefesEventDetailMenuController.ParameterKey.MenuType] = BonusMenu.MenuType.RankingBonus;

        AppApplication.SwitchController<DrefesEventDetailMenuController>(controllerParameter);
    }

    /// <summary>
    /// This uses the same condition that UpdateButtons applies when showing the rivals button.
    /// </summary>
    public void OnClickRivals()
    {
        if (drefesEvent.InBattlePeriod && drefesEventUser.Joined)
        {
            GameKit.ControllerParameter controllerParameter = CreateControllerParameterAddedReturnAction();
            controllerParameter[DrefesEventRivalsController.ParameterKey.DrefesEventId] = drefesEvent.Id;
            AppApplication.SwitchController<DrefesEventRivalsController>(controllerParameter);
        }
    }

    public void OnClickAboutDrefes()
    {
        GameKit.Service<BrowserService>.SharedInstance.OpenURL(AppLocalization.Dictionary.DrefesRuleUrl);
    }

    /// <summary>
    /// Asks the server for the Detail rule images, showing the Mini loading view, then opens the
    /// same EventRuleView that onAppear can show automatically.
    /// </summary>
    public void OnClickAboutDrefesEvent()
    {
        DrefesEventRuleRequest request = new DrefesEventRuleRequest(DrefesEventRuleRequest.ParameterKey.Detail);
        CommunicateServer(request, Loading.LoadingViewType.Mini , _response => 
        {
            DrefesEventRuleResponse response = _response as DrefesEventRuleResponse;
            EventRuleView eventRuleView = PresentModalView<EventRuleView>(EventRuleView.Prefab);
            eventRuleView.Initialize(response.ImageAssetCodes, response.AssetDictionary, AppLocalization.Dictionary.DrefesEventRuleUrl);
        });
    }
    #endregion
}
