/*
 * Shows one raid live before and after it is played. onWillAppear fetches the live detail, swaps
 * in the BeforeLive preload set and sets the background. UpdateView then shows either the on-stage
 * panel, where the player picks an LP amount and joins, or the result panel with gifts. onAppear
 * first shows an election ticket notice if there is one, then offers any new raid live. Accepting
 * it reloads this controller's data for the new live id. Button handlers move on to
 * LiveController, the unit editor, MyPage or a controller named by the server response, and a
 * failed join reloads the detail.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class LiveDetailController : AppPrefabController
{
    public class ParameterKey
    {
        public static readonly string RaidLiveId = "RaidLiveId";
    }

    public static string PrefabDirPath
    {
        get { return "Prefabs/Live"; }
    }

    public static string PrefabName
    {
        get { return "LiveDetailController"; }
    }

    protected override string BGMAssetCode
    {
        get { return PreloadAssetCodes.BGMLiveBackstage; }
    }

    [SerializeField] Header header;

    [SerializeField] RaidLiveViewModel liveViewModel;

    [SerializeField] CardViewModel cardViewModel;

    [SerializeField] LiveDetailUnitPanel liveDetailUnitPanel;

    [SerializeField] GKUILayer onStageUI;

    [SerializeField] LiveSelectLPView selectLPView;

    [SerializeField] GameObject estimatedPointsBase;

    [SerializeField] UILabel estimatedPoints;

    [SerializeField] UILabel noUnitAvailableMessage;

    [SerializeField] UILabel useLpLabel;

    [SerializeField] GKUILayer resultUI;

    [SerializeField] GameObject bonusPanel;

    [SerializeField] GameObject liveSuccessLabel;

    [SerializeField] LiveName liveName;

    [SerializeField] UILabel noBonusMessage;

    [SerializeField] UITexture campaignBannerTexture;

    [SerializeField] ListScrollView giftScrollView;

    [SerializeField] LiveDetailGiftItem giftScrollItemPrefab;

    /// <summary>
    /// Latest detail response. Reload replaces it, and the views, the estimated points and the
    /// redirect handlers all read from it.
    /// </summary>
    private RaidLiveDetailResponse response;

    private Live live;

    private RaidLive raidLive;

    /// <summary>
    /// Defaults to UseLPType.One. It is kept across Reload and passed back to the LP selector each
    /// time the on-stage panel is shown.
    /// </summary>
    private RaidLive.UseLPType selectedUseLP = RaidLive.UseLPType.One;

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        var request = new RaidLiveDetailRequest(controllerParameter.GetValue<string>(ParameterKey.RaidLiveId));
        CommunicateServerOnWillAppear(request, (_response) =>
        {
            response = (RaidLiveDetailResponse)_response;

            Service<PreloadAssetService>.SharedInstance.SwitchOnWillAppear(PreloadAssetCodeLists.BeforeLive, (_assets) =>
            {
                Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Background28, (_asset) =>
                {
                    SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());
                    // The transition completes only after both the preload switch and the
                    // background texture have arrived.
                    completion(ControllerTransitionStatus.Completed);
                });
            }, completion);
        }, completion);
    }

    public override void onAppear()
    {
        // Built before the chain runs, so the detail is on screen behind any notice.
        UpdateView();

        var actionChain = ActionChainManager.Create(this.gameObject);

        // The ticket notice is queued first, and the new-live check runs only after the player
        // closes it.
        if (response.ElectionTicket != null)
        {
            var presents = new List<Present>();
            presents.Add(response.ElectionTicket);
            actionChain.Add((_completion) =>
            {
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Open);
                var view = PresentModalView<PresentListNoticeView>(PresentListNoticeView.Prefab, true, true);
                view.Initialize(AppLocalization.Dictionary.ElectionTicketGetTitle, presents, response.AssetDictionary, true);
                view.AddOnCloseDelegate((_layer) =>
                {
                    _completion();
                });
            });
        }

        actionChain.Add(() =>
        {
            CheckNewRaidLive();
        });

        actionChain.Execute();
    }

    /// <summary>
    /// Fetches the detail again without the onWillAppear path, so the background is kept and no
    /// election ticket notice appears. It then checks for a further new raid live.
    /// </summary>
    private void Reload(string liveId)
    {
        var request = new RaidLiveDetailRequest(liveId);
        CommunicateServer(request, (_response) =>
        {
            response = _response as RaidLiveDetailResponse;
            UpdateView();
            CheckNewRaidLive();
        }, true);
    }

    private void UpdateView()
    {
        // raidLive is refreshed from each response here; the join, reload and redirect handlers
        // use its Id.
        raidLive = response.RaidLive;
        liveViewModel.SetEntity(response.RaidLive);
        cardViewModel.AssetDictionary = response.AssetDictionary;
        cardViewModel.Card = raidLive.Live.Card;
        liveDetailUnitPanel.Initialize(raidLive.Live.IdolType, response.Units, response.AssetDictionary);

        // Both panels are hidden first so that exactly one of them is visible afterwards, chosen
        // by IsFinished.
        onStageUI.gameObject.SetActive(false);
        resultUI.gameObject.SetActive(false);

        liveName.UpdateName(raidLive);

        if (raidLive.IsFinished)
        {
            resultUI.gameObject.SetActive(true);
            ShowResult();
        }
        else
        {
            onStageUI.gameObject.SetActive(true);
            ShowOnStage();
        }
    }

    private void CheckNewRaidLive()
    {
        if (response.NewRaidLive != null)
        {
            // Puts an empty modal view over the screen for 0.1 seconds before the live view is
            // presented.
            var dummyHiddenView = PresentModalView<PlainView>(PlainView.Prefab, LayerDefine.LayerDepth.ModalLayerL1);
            var actionChain = ActionChainManager.Create(gameObject);
            actionChain.Wait(0.1f);
            actionChain.Add(() =>
            {
                dummyHiddenView.Close();
                var liveView = PresentModalView<QuestLiveView>(QuestLiveView.Prefab, LayerDefine.LayerDepth.SecondUILayerL9);
                // The first callback just closes the view. The second closes it and reloads this
                // screen for the new raid live's id.
                liveView.Initialize(response.NewRaidLive, response.AssetDictionary, () => liveView.Close(), () =>
                {
                    liveView.Close();
                    Reload(response.NewRaidLive.Id);
                });
            }).Execute();
        }
    }

    private void ShowOnStage()
    {
        selectLPView.Initialize(OnLPValueChanged);
        // Restores the last chosen LP amount in the selector.
        selectLPView.ChangeSelected(selectedUseLP);

        // Estimated points are shown only when there is a first unit with every card set;
        // otherwise the no-unit message is shown.
        if (response.Units.Count > 0 && UnitUtil.IsAllCardSet(response.Units[0]))
        {
            estimatedPointsBase.gameObject.SetActive(true);
            noUnitAvailableMessage.gameObject.SetActive(false);
        }
        else
        {
            estimatedPointsBase.gameObject.SetActive(false);
            noUnitAvailableMessage.gameObject.SetActive(true);
        }
    }

    private void ShowResult()
    {
        header.SetTitle(AppLocalization.Dictionary.LiveResult);

        // EventPoint gifts are taken out of the list. Non-extra ones become one combined item at
        // the top, with the Extra-type gift passed in beside them; all other gifts keep their
        // order. For example, [A, EventPoint, EventPoint Extra, B] gives [EventPoint+Extra, A, B].
        // If more than one of a kind is present, the last one wins. An Extra gift is shown only
        // when a non-extra EventPoint gift is also present.
        if (response.Gifts.Count > 0)
        {
            UIUtil.TrySetActive(giftScrollView, true);
            UIUtil.TrySetActive(noBonusMessage, false);

            Gift toTelopGift = null;
            Gift extraGift = null;
            var widgets = new List<UIWidget>();
            foreach (var gift in response.Gifts)
            {
                if (gift.Content.ContentType == Content.Type.EventPoint)
                {
                    if (gift.Type == Gift.GiftType.Extra)
                    {
                        extraGift = gift;
                    }
                    else
                    {
                        toTelopGift = gift;
                    }
                }
                else
                {
                    widgets.Add(CreateScrollViewItem(gift));
                }
            }

            if (toTelopGift != null)
            {
                widgets.Insert(0, CreateScrollViewItem(toTelopGift, extraGift));
            }

            giftScrollView.Initialize(widgets);
        }
        else
        {
            UIUtil.TrySetActive(giftScrollView, false);
            UIUtil.TrySetActive(noBonusMessage, true);
        }

        // Both are hidden first, then at most one is shown: the success label on success, or else
        // the gacha campaign banner if the response has one.
        UIUtil.TrySetActive(liveSuccessLabel, false);
        UIUtil.TrySetActive(campaignBannerTexture, false);

        if (response.RaidLive.IsSuccess)
        {
            UIUtil.TrySetActive(liveSuccessLabel, true);
        }
        else if (response.GachaCampaign != null)
        {
            UIUtil.TrySetTexture(campaignBannerTexture, response.AssetDictionary, response.GachaCampaign.BannerAssetCode);
            UIUtil.TrySetActive(campaignBannerTexture, true);
        }
    }

    private void OnLPValueChanged(RaidLive.UseLPType lpType)
    {
        // The LP type's integer value is the number of unit slots that take part. If it casts to
        // 2, slots 0 and 1 are enabled and the rest, up to MaxLiveUnitsCountPerIdolType, are
        // disabled.
        for (int i = 0; i < UnitConstants.MaxLiveUnitsCountPerIdolType; i++)
        {
            if (i < (int)lpType)
            {
                liveDetailUnitPanel.Enable(i);
            }
            else
            {
                liveDetailUnitPanel.Disable(i);
            }
        }

        selectedUseLP = lpType;
        liveDetailUnitPanel.SetBonusIcon((int)lpType);
        // Shows the cost as a negative number, for example "-2" for a value of 2.
        useLpLabel.text = (((int)lpType) * -1).ToString();
        UIUtil.TrySetText(estimatedPoints, TextUtil.NumberFormat(response.GetEstimatedPoint(selectedUseLP)));
    }

    public void OnClickJoinLive()
    {
        // Every unit the chosen LP would use must have all its cards set before anything else is
        // checked.
        if (!CheckUnitSetCards(selectedUseLP))
        {
            ShowDialogView(AppLocalization.Dictionary.LiveDetailCannotJoinMessage, null);
            return;
        }
        // Short on LP: the dialog offers items to make up the gap. Needing 3 with 1 left gives a
        // recoveryValue of 2. The item list is fetched first, through the parent controller.
        if (Service<UserService>.SharedInstance.User.ComputeCurrentLp() < (int)selectedUseLP)
        {
            var recoveryValue = (int)selectedUseLP - Service<UserService>.SharedInstance.User.ComputeCurrentLp();
            var request = new ItemListRequest();
            this.ParentController().CommunicateServer(request, (_response) =>
            {
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Alert);
                var view = this.ParentController().PresentModalView<RecoverAndGoView>(RecoverAndGoView.Prefab, true, true);
                view.Initialize(AppLocalization.Dictionary.ItemRecoverLpTitle, AppLocalization.Dictionary.ItemUseAndLiveJoin, AppLocalization.Dictionary.LiveExecute, Item.RecoverType.Lp,
                    recoveryValue, (_response as ItemListResponse).UserItems, PrefKey.WithoutConfirmMessageRecovering, () => JoinLive());
            });
        }
        else
        {
            JoinLive();
        }
    }

    private void JoinLive()
    {
        // Passes the live id and LP amount under LiveController's keys. A network error during the
        // switch calls OnNetworkError.
        AppApplication.SwitchController<LiveController>(new ControllerParameter()
        {
            { LiveController.ParameterKey.RaidLiveId, raidLive.Id },
            { LiveController.ParameterKey.LP, selectedUseLP }
        },
        null,
        OnNetworkError, null, Loading.LoadingViewType.Normal);
        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Confirm);
    }

    private void OnNetworkError()
    {
        // Reloads the detail so the screen matches the server after a failed join.
        Reload(raidLive.Id);
    }

    public void OnClickChangeUnit()
    {
        var parameters = new ControllerParameter();
        parameters.Add(LiveUnitController.ParameterKey.IdolType, raidLive.Live.IdolType);
        // Back from the unit editor reopens this controller for the same raid live.
        parameters.BackKeyAction = () =>
        {
            AppApplication.SwitchController<LiveDetailController>(new ControllerParameter()
            {
                { LiveDetailController.ParameterKey.RaidLiveId, raidLive.Id },
            });
        };

        AppApplication.SwitchController<LiveUnitController>(parameters);
    }

    public void OnClickShowRanking()
    {
        AppApplication.SwitchController<MyPageController>();
    }

    public void OnClickOkButton()
    {
        // Redirects to the controller named in the detail response, with its parameters; back from
        // there goes to MyPage.
        var parameters = new ControllerParameter(response.AppControllerParams);
        parameters.BackKeyAction = () => { AppApplication.SwitchController<MyPageController>(); };
        AppApplication.Redirect(response.AppControllerName, parameters);
    }

    public void OnClickRefuseButton()
    {
        // Sends the refuse request only after the player confirms. On success it redirects using
        // the controller name and parameters held in the stored detail response.
        ShowDialogView(AppLocalization.Dictionary.LiveRefuseConfirmMessage, null, () =>
        {
            var request = new RaidLiveRefuseRequest(raidLive.Id);
            CommunicateServer(request, (_response) =>
            {
                var parameters = new ControllerParameter(response.AppControllerParams);
                parameters.BackKeyAction = () => { AppApplication.SwitchController<MyPageController>(); };
                AppApplication.Redirect(response.AppControllerName, parameters);
            });
        }, null, true, true, false);
    }

    public void OnClickGachaCampaignBanner()
    {
        var campaign = response.GachaCampaign;
        if (campaign == null)
        {
            return;
        }

        // Does nothing if the campaign has no target controller.
        if (campaign.ControllerName != null)
        {
            var parameters = new ControllerParameter(campaign.ControllerParams);
            parameters.BackKeyAction = () => { AppApplication.SwitchController<MyPageController>(); };
            AppApplication.Redirect(campaign.ControllerName, parameters);
        }
    }

    private bool CheckUnitSetCards(RaidLive.UseLPType lpType)
    {
        // Using more units than exist fails at once. For example, an LP type worth 3 with 2 units
        // returns false.
        if ((int)lpType > response.Units.Count)
        {
            return false;
        }

        for (int i = 0; i < response.Units.Count && i < (int)lpType; i++)
        {
            if (!UnitUtil.IsAllCardSet(response.Units[i]))
            {
                return false;
            }
        }

        return true;
    }

    private UIWidget CreateScrollViewItem(Gift gift, Gift extraGift = null)
    {
        // The item is created as a child of the scroll view's object. Its UIWidget is returned so
        // ShowResult can order the widgets.
        var gameObject = GameObjectUtil.CreateGameObject(giftScrollItemPrefab.gameObject, giftScrollView.gameObject);
        var scrollItem = gameObject.GetComponent<LiveDetailGiftItem>();
        scrollItem.Initialize(gift, response.AssetDictionary, extraGift);

        return gameObject.GetComponent<UIWidget>();
    }

    private class PrefKey
    {
        /// <summary>
        /// Preference key passed to RecoverAndGoView along with the recovery request.
        /// </summary>
        public static readonly string WithoutConfirmMessageRecovering = "live_without_confirm_message_recovering";
    }
}
