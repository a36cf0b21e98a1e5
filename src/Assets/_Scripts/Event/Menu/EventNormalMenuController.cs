/*
 * Shows an event's bonus menu, which has three tabs: paged point bonuses, ranking bonuses, and the
 * ranking list. onWillAppear reads the event and the starting tab, wires the tab and view
 * callbacks, and fetches either the ranking bonuses or page 0 of the point bonuses before it
 * reports the transition complete; onAppear then renders. Every server response replaces the
 * shared eventInfo, eventUser and assetDictionary fields. The load methods fill one view, set
 * menuType and call UpdateView, which shows only the view matching menuType. The receive methods
 * claim a bonus and refresh just that item, and they reload the list when the request does not
 * succeed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventNormalMenuController : AppPrefabController {

    public static string PrefabDirPath {
        get {
            return "Prefabs/Event/Normal";
        }
    }

    public static string PrefabName {
        get {
            return "EventNormalMenuController";
        }
    }

    /// <summary>
    /// Keys that callers use to put the EventInfo and the starting BonusMenu.MenuType into the
    /// ControllerParameter read by onWillAppear.
    /// </summary>
    public class ParameterKey {
        public static readonly string EventInfo = "EventInfo";
        public static readonly string MenuType = "MenuType";
    }

    [SerializeField]
    private BonusMenu bonusMenu;
    [SerializeField]
    private EventInfoViewModel eventInfoViewModel;
    [SerializeField]
    private EventUserViewModel eventUserViewModel;
    [SerializeField]
    private PointBonusView pointBonusView;
    [SerializeField]
    private RankingBonusView rankingBonusView;
    [SerializeField]
    private RankingView rankingView;
    [SerializeField]
    private UILabel rankingRestrictedMessage;
    [SerializeField]
    private GameObject headerRankingLabelBase;

    /// <summary>
    /// eventInfo, eventUser and assetDictionary are overwritten by each response, so views always
    /// bind the latest server state.
    /// </summary>
    private EventInfo eventInfo;
    private EventUser eventUser;
    private Dictionary<string, Asset> assetDictionary;

    private List<EventUser> rankingEventUsers;

    /// <summary>
    /// Tab currently shown; the load methods set it only inside their success callback, so the
    /// previous tab stays visible until new data arrives.
    /// </summary>
    private BonusMenu.MenuType menuType;

    /// <summary>
    /// Fallback track only; PlayBGM prefers the event's own BGM code when it has one.
    /// </summary>
    protected override string BGMAssetCode {
        get {
            return PreloadAssetCodes.BGMMain;
        }
    }

    public override void onWillAppear(GameKit.ControllerParameter controllerParameter, Action<GameKit.IControllerTransitionStatus> completion) {
        eventInfo = controllerParameter.GetValue<EventInfo>(EventNormalMenuController.ParameterKey.EventInfo);
        menuType = controllerParameter.GetValue<BonusMenu.MenuType>(EventNormalMenuController.ParameterKey.MenuType);

        // The point bonus tab always reopens at page 0, and the ranking tab opens at page 0 with
        // no rank to navigate to.
        bonusMenu.Initialize(() => { LoadPointBonusView(0); }, LoadRankingBonusView, () => { LoadRankingView(0, null); });

        // The views call back into this controller for claiming and paging, so every server call
        // and state update stays in one place.
        pointBonusView.ReceiveItem = ReceivePointBonus;
        pointBonusView.ReceiveAllItems = ReceiveAllPointBonuses;
        pointBonusView.ReloadPage = LoadPointBonusView;

        rankingBonusView.ReceiveItem = ReceiveRankingBonus;
        rankingView.ReloadPage = LoadRankingView;

        // The ranking bonus tab fetches its own data; every other starting tab value fetches page
        // 0 of the point bonuses.
        if (menuType == BonusMenu.MenuType.RankingBonus) {
            EventRankingBonusesRequest request = new EventRankingBonusesRequest(eventInfo.Id);
            CommunicateServerOnWillAppear(request, (_response) => {
                EventRankingBonusesResponse response = _response as EventRankingBonusesResponse;
                eventInfo = response.EventInfo;
                eventUser = response.EventUser;
                assetDictionary = response.AssetDictionary;

                rankingBonusView.Initialize(eventUser.Rank, eventUser.ReceivedRankingBonusMap, response.Bonuses, IsRankingSettled, response.AssetDictionary);
                // Completed is reported only after the fields are filled, so the UpdateView call
                // in onAppear binds non-null eventInfo and eventUser.
                completion(GameKit.ControllerTransitionStatus.Completed);
            }, completion);
        } else {
            EventPointBonusesRequest request = new EventPointBonusesRequest(eventInfo.Id, 0);
            CommunicateServerOnWillAppear(request, (_response) => {
                EventPointBonusesResponse response = _response as EventPointBonusesResponse;
                eventInfo = response.EventInfo;
                eventUser = response.EventUser;
                assetDictionary = response.AssetDictionary;

                pointBonusView.Initialize(eventUser.Point, eventUser.ReceivedPointBonusMap, response.Bonuses, response.Page, response.TotalPageCount, response.ReceivablePointBonusCount, response.AssetDictionary);
                completion(GameKit.ControllerTransitionStatus.Completed);
            }, completion);
        }
    }

    public override void onAppear() {
        UpdateView();
    }

    public override void PlayBGM() {
        // Uses the event's own track when its code is non-empty; otherwise the base class plays
        // the BGMAssetCode track.
        if (eventInfo != null && !String.IsNullOrEmpty(eventInfo.BgmAssetCode)) {
            CommonAudioPlayer.PlayBGM(eventInfo.BgmAssetCode);
        } else {
            base.PlayBGM();
        }
    }

    /// <summary>
    /// True only when the event is finished and its ranking is not restricted; for example, a
    /// finished but restricted event gives false.
    /// </summary>
    private bool IsRankingSettled {
        get {
            return eventInfo.IsFinished() && !eventInfo.RankingRestricted;
        }
    }

    /// <summary>
    /// Exactly one of the three bonus views is active, chosen by menuType, and the header view
    /// models are rebound from the shared fields.
    /// </summary>
    private void UpdateView() {
        bonusMenu.ChangeFocus(menuType);

        GameKit.UIUtil.TrySetActive(pointBonusView, menuType == BonusMenu.MenuType.PointBonus);
        GameKit.UIUtil.TrySetActive(rankingBonusView, menuType == BonusMenu.MenuType.RankingBonus);
        GameKit.UIUtil.TrySetActive(rankingView, menuType == BonusMenu.MenuType.Ranking);

        eventInfoViewModel.BindEntityToView(assetDictionary, eventInfo);
        eventUserViewModel.BindEntityToView(assetDictionary, eventUser);

        // The restricted message replaces the header ranking label only for a finished, restricted
        // event; while the event runs, the label shows.
        if (eventInfo.IsFinished() && eventInfo.RankingRestricted) {
            GameKit.UIUtil.TrySetActive(rankingRestrictedMessage, true);
            GameKit.UIUtil.TrySetActive(headerRankingLabelBase, false);
        } else {
            GameKit.UIUtil.TrySetActive(rankingRestrictedMessage, false);
            GameKit.UIUtil.TrySetActive(headerRankingLabelBase, true);
        }
    }

    #region LoadView

    /// <summary>
    /// The server's Page in the response is what the view shows, not necessarily the page argument.
    /// </summary>
    public void LoadPointBonusView(int page) {
        EventPointBonusesRequest request = new EventPointBonusesRequest(eventInfo.Id, page);
        CommunicateServer(request, (_response) => {
            EventPointBonusesResponse response = _response as EventPointBonusesResponse;
            eventInfo = response.EventInfo;
            eventUser = response.EventUser;
            assetDictionary = response.AssetDictionary;

            pointBonusView.Initialize(eventUser.Point, eventUser.ReceivedPointBonusMap, response.Bonuses, response.Page, response.TotalPageCount, response.ReceivablePointBonusCount, response.AssetDictionary);

            menuType = BonusMenu.MenuType.PointBonus;
            UpdateView();
            // Unloading runs after the tab switch, so assets referenced only by the views just
            // hidden can be released.
            Resources.UnloadUnusedAssets();
        });
    }

    /// <summary>
    /// Claims the bonus by the item's point threshold; on success only that row and the receive-all
    /// counter are refreshed, and the current page is kept.
    /// </summary>
    public void ReceivePointBonus(PointBonusScrollViewItem item) {
        EventReceivePointBonusRequest request = new EventReceivePointBonusRequest(eventInfo.Id, item.PointBonus.Point);
        CommunicateServer(request, Loading.LoadingViewType.Mini, (_response) => {
            EventReceivePointBonusResponse response = _response as EventReceivePointBonusResponse;
            eventInfo = response.EventInfo;
            eventUser = response.EventUser;

            item.Initialize(eventUser.Point, item.PointBonus, eventUser.ReceivedPointBonusMap, assetDictionary);
            pointBonusView.UpdateReceiveAllButton(response.ReceivablePointBonusCount);

            // A claim can unlock a story chapter, which is announced in a modal on the first modal
            // layer.
            if (response.UnlockedStory != null) {
                UnlockStoryView unlockStoryView = this.PresentModalView<UnlockStoryView>(UnlockStoryView.Prefab, LayerDefine.LayerDepth.ModalLayerL1);
                unlockStoryView.SetMainStory(response.UnlockedStory.Chapter, response.UnlockedStory);
                unlockStoryView.PlayAnimation();
            }
        }, () => {
            // Both failure callbacks reload the current page, so the list matches the server
            // again.
            LoadPointBonusView(pointBonusView.CurrentPage);
        }, (_resonse) => {
            LoadPointBonusView(pointBonusView.CurrentPage);
        });
    }

    /// <summary>
    /// The response is a full page, so the whole point bonus view is rebuilt with the server's
    /// counts.
    /// </summary>
    public void ReceiveAllPointBonuses(int page) {
        EventReceiveAllPointBonusesRequest request = new EventReceiveAllPointBonusesRequest(eventInfo.Id, page);
        CommunicateServer(request, Loading.LoadingViewType.Normal, (_response) => {
            EventPointBonusesResponse response = _response as EventPointBonusesResponse;
            eventInfo = response.EventInfo;
            eventUser = response.EventUser;
            assetDictionary = response.AssetDictionary;

            pointBonusView.Initialize(eventUser.Point, eventUser.ReceivedPointBonusMap, response.Bonuses, response.Page, response.TotalPageCount, response.ReceivablePointBonusCount, response.AssetDictionary);
        }, () => {
            // On failure the requested page is reloaded from scratch.
            LoadPointBonusView(page);
        }, (_resonse) => {
            LoadPointBonusView(page);
        });
    }

    public void LoadRankingBonusView() {
        EventRankingBonusesRequest request = new EventRankingBonusesRequest(eventInfo.Id);
        CommunicateServer(request, (_response) => {
            EventRankingBonusesResponse response = _response as EventRankingBonusesResponse;
            eventInfo = response.EventInfo;
            eventUser = response.EventUser;
            assetDictionary = response.AssetDictionary;

            rankingBonusView.Initialize(eventUser.Rank, eventUser.ReceivedRankingBonusMap, response.Bonuses, IsRankingSettled, response.AssetDictionary);

            menuType = BonusMenu.MenuType.RankingBonus;
            UpdateView();
            Resources.UnloadUnusedAssets();
        });
    }

    /// <summary>
    /// Claims by bonus id; the settled flag is recomputed from the refreshed eventInfo before the
    /// row is redrawn.
    /// </summary>
    public void ReceiveRankingBonus(RankingBonusScrollViewItem item) {
        EventReceiveRankingBonusRequest request = new EventReceiveRankingBonusRequest(eventUser.EventId, item.RankingBonus.BonusId);
        CommunicateServer(request, Loading.LoadingViewType.Mini, (_response) => {
            EventReceiveRankingBonusResponse response = _response as EventReceiveRankingBonusResponse;
            eventInfo = response.EventInfo;
            eventUser = response.EventUser;

            item.Initialize(IsRankingSettled, item.RankingBonus, eventUser.Rank, eventUser.ReceivedRankingBonusMap, assetDictionary);
        }, () => {
            LoadRankingBonusView();
        }, (_resonse) => {
            LoadRankingBonusView();
        });
    }

    /// <summary>
    /// navigatedRank is null when opened from the tab; the response's NavigatedRank and
    /// NavigationRanks drive the view.
    /// </summary>
    public void LoadRankingView(int page, int? navigatedRank) {
        EventRankingRequest request = new EventRankingRequest(eventInfo.Id, page, navigatedRank);
        CommunicateServer(request, (_response) => {
            EventRankingResponse response = _response as EventRankingResponse;
            eventInfo = response.EventInfo;
            eventUser = response.EventUser;
            assetDictionary = response.AssetDictionary;

            // Each server EventUser becomes a flat RankingUser row in the same order, so 20 users
            // in the response give 20 rows.
            List<RankingUser> rankingUsers = new List<RankingUser>();
            foreach (var rankingUser in response.EventUsers) {
                rankingUsers.Add(new RankingUser(rankingUser.User.Id, rankingUser.User.Name, rankingUser.Rank, rankingUser.Point, rankingUser.User.CardIconAssetCode));
            }
            rankingView.Initialize(response.Page, response.TotalPageCount, response.NavigatedRank, response.NavigationRanks, assetDictionary, rankingUsers);

            menuType = BonusMenu.MenuType.Ranking;
            UpdateView();
            Resources.UnloadUnusedAssets();
        });
    }

    #endregion
}
