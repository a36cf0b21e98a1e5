/*
 * Shows a revival event's bonus list on one of two tabs, point bonuses or ranking bonuses, and
 * lets the player receive bonuses one at a time or all at once. onWillAppear fetches the bonuses
 * for the event id in the parameter, splits them by type into two lists and wires the tab menu.
 * onAppear binds the event views and builds the list for the starting tab. The user and the two
 * receivable counts live in fields that both the per-item receive callback and the receive-all
 * reply overwrite. Each of those paths then recomputes the receive-all button. SetUpScrollView is
 * reached only through ChangeOriginalType, which also refreshes that button.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class RevivalEventPointBonusesController : AppPrefabController
{
    [SerializeField]
    private RevivalEventViewModel revivalEventViewModel;

    [SerializeField]
    private RevivalEventUserViewModel revivalEventUserViewModel;

    [SerializeField]
    private RevivalEventBonusMenu eventBonusMenu;

    [SerializeField]
    private UILabel scrollViewHeader;

    [SerializeField]
    private ListScrollView scrollView;

    [SerializeField]
    private RevivalEventPointBonusScrollViewItem scrollViewItemPrefab;

    [SerializeField]
    private UIWidget scrollViewLastItemPrefab;

    [SerializeField]
    private PaginationViewModel paginationViewModel;

    [SerializeField]
    private NavigationButton receiveAllPointBonusesButton;

    /// <summary>
    /// Server reply kept from onWillAppear for onAppear, PlayBGM and item creation; its own
    /// RevivalEventUser is never updated after a receive, unlike the revivalEventUser field below.
    /// </summary>
    private RevivalEventPointBonusesResponse response;

    /// <summary>
    /// Latest user state, replaced after every single or bulk receive; each scroll item gets the
    /// value current when that item is created.
    /// </summary>
    private RevivalEventUser revivalEventUser;

    /// <summary>
    /// Receivable counts for each tab as reported by the last server reply;
    /// UpdateAllReceiveButtonStatus reads only the one matching the current tab.
    /// </summary>
    private int receivablePointBonusCount;

    private int receivableRankingBonusCount;

    /// <summary>
    /// Tab currently shown; SetUpScrollView and UpdateAllReceiveButtonStatus read this field rather
    /// than taking it as a parameter.
    /// </summary>
    private RevivalEventPointBonus.OriginalType originalType;

    /// <summary>
    /// Both lists are rebuilt on each onWillAppear from response.Bonuses, keeping the server's
    /// order.
    /// </summary>
    private List<RevivalEventPointBonus> pointTypeBonuses;

    private List<RevivalEventPointBonus> rankingTypeBonuses;

    public static string PrefabDirPath
    {
        get { return "Prefabs/RevivalEvent"; }
    }

    public static string PrefabName
    {
        get { return "RevivalEventPointBonusesController"; }
    }

    /// <summary>
    /// Used by the base class; PlayBGM below calls the base only when the event has no BGM code of
    /// its own.
    /// </summary>
    protected override string BGMAssetCode
    {
        get { return PreloadAssetCodes.BGMMain; }
    }

    public override void onWillAppear(ControllerParameter controllerParameter,
        Action<IControllerTransitionStatus> completion)
    {
        var revivalEventId =
            controllerParameter.GetValue<int>(ParameterKey.RevivalEventId);
        // Point is the starting tab whenever the caller leaves out the OriginalType key.
        originalType = RevivalEventPointBonus.OriginalType.Point;
        if (controllerParameter.ContainsKey(ParameterKey.OriginalType))
        {
            originalType =
                controllerParameter.GetValue<RevivalEventPointBonus.OriginalType>(
                    ParameterKey.OriginalType);
        }

        CommunicateServerOnWillAppear(
            new RevivalEventPointBonusesRequest(revivalEventId),
            (ServerResponse _response) =>
            {
                response = _response as RevivalEventPointBonusesResponse;
                revivalEventUser = response.RevivalEventUser;
                receivablePointBonusCount = response.ReceivablePointBonusCount;
                receivableRankingBonusCount = response.ReceivableRankingBonusCount;

                pointTypeBonuses = new List<RevivalEventPointBonus>();
                rankingTypeBonuses = new List<RevivalEventPointBonus>();
                // A bonus whose type is neither Point nor Ranking matches no case and ends up in
                // neither list, so it is never shown.
                foreach (var revivalEventPointBonus in response.Bonuses)
                {
                    switch (revivalEventPointBonus.OriginallyTypeValue)
                    {
                        case RevivalEventPointBonus.OriginalType.Point:
                            pointTypeBonuses.Add(revivalEventPointBonus);
                            break;
                        case RevivalEventPointBonus.OriginalType.Ranking:
                            rankingTypeBonuses.Add(revivalEventPointBonus);
                            break;
                    }
                }

                // The menu gets both tab handlers and the starting tab; completion is signalled
                // only after the lists exist, so onAppear can rely on them.
                eventBonusMenu.Initialize(OnClickPointBonus, OnClickRankingBonus, originalType);
                completion(ControllerTransitionStatus.Completed);
            }, completion);
    }

    public override void onAppear()
    {
        var pagination = new Pagination();
        paginationViewModel.BindEntityToView(pagination);
        // The user view is bound only when the reply carries a user, but the event view always is.
        revivalEventViewModel.BindEntityToView(response.AssetDictionary, response.RevivalEvent);

        if (response.RevivalEventUser != null)
        {
            revivalEventUserViewModel.BindEntityToView(response.AssetDictionary, response.RevivalEventUser);
        }

        // Builds the list and button for the tab chosen in onWillAppear.
        ChangeOriginalType(originalType);
    }

    public override void PlayBGM()
    {
        // The event's own BGM wins only if EventInfo exists and its code is non-empty; otherwise
        // the base behaviour plays.
        if (response.RevivalEvent.EventInfo != null &&
            !string.IsNullOrEmpty(response.RevivalEvent.EventInfo.BgmAssetCode))
        {
            CommonAudioPlayer.PlayBGM(response.RevivalEvent.EventInfo.BgmAssetCode);
        }
        else
        {
            base.PlayBGM();
        }
    }

    private void ChangeOriginalType(RevivalEventPointBonus.OriginalType originalType)
    {
        // The parameter shadows the field, so this assignment must come before the two calls that
        // read the field.
        this.originalType = originalType;
        SetUpScrollView();
        UpdateAllReceiveButtonStatus();
    }

    private void SetUpScrollView()
    {
        // Defaults match the Point case, so any tab value other than Ranking shows the point list
        // and title.
        var scrollData = pointTypeBonuses;
        var scrollHeader = AppLocalization.Dictionary.RevivalEventPointBonusPointTitle;
        switch (originalType)
        {
            case RevivalEventPointBonus.OriginalType.Point:
                scrollData = pointTypeBonuses;
                scrollHeader = AppLocalization.Dictionary.RevivalEventPointBonusPointTitle;
                break;
            case RevivalEventPointBonus.OriginalType.Ranking:
                scrollData = rankingTypeBonuses;
                scrollHeader = AppLocalization.Dictionary.RevivalEventPointBonusRankingTitle;
                break;
        }

        UIUtil.TrySetText(scrollViewHeader, scrollHeader);

        var widgets = new List<UIWidget>();
        RevivalEventPointBonusScrollViewItem nearestUnReceivedItem = null;
        RevivalEventPointBonusScrollViewItem lastAchievedItem = null;
        // nearestUnReceivedItem ends as the first achieved but unreceived item; lastAchievedItem
        // ends as the last achieved one. Example: A achieved and received, B and C achieved but
        // unreceived, D not achieved gives nearest B and last C.
        foreach (var revivalEventPointBonus in scrollData)
        {
            var scrollViewItem = CreateScrollViewItem(revivalEventPointBonus);
            if (scrollViewItem.IsAchieved)
            {
                lastAchievedItem = scrollViewItem;
                if (!scrollViewItem.IsReceived && nearestUnReceivedItem == null)
                {
                    nearestUnReceivedItem = scrollViewItem;
                }
            }

            var widget = scrollViewItem.GetComponent<UIWidget>();
            widgets.Add(widget);
        }

        // A trailing widget goes after all bonus items, so the list has at least one widget even
        // when the tab has no bonuses.
        var lastItem = GameObjectUtil.CreateGameObject(scrollViewLastItemPrefab.gameObject, scrollView.gameObject);
        var lastItemUIWidget = lastItem.GetComponent<UIWidget>();
        widgets.Add(lastItemUIWidget);

        // Jump target: the first unreceived achieved item, else the last achieved item, else null
        // when nothing is achieved. In the A–D example the view jumps to B; if B and C were
        // received it would jump to C.
        UIWidget jumpWidget = null;
        if (nearestUnReceivedItem != null)
        {
            jumpWidget = nearestUnReceivedItem.GetComponent<UIWidget>();
        }
        else if (lastAchievedItem != null)
        {
            jumpWidget = lastAchievedItem.GetComponent<UIWidget>();
        }

        scrollView.Initialize(widgets, jumpWidget);
    }

    private RevivalEventPointBonusScrollViewItem CreateScrollViewItem(RevivalEventPointBonus revivalEventPointBonus)
    {
        // Items are parented under the scroll view object.
        var go = GameObjectUtil.CreateGameObject(scrollViewItemPrefab.gameObject, scrollView.gameObject);
        var scrollViewItem = go.GetComponent<RevivalEventPointBonusScrollViewItem>();
        scrollViewItem.Initialize(revivalEventUser, revivalEventPointBonus, response.AssetDictionary,
            (_response, _receivedPointBonus) =>
            {
                // After a single receive, the user and counts are updated and the button
                // refreshed, but the list is not rebuilt.
                revivalEventUser = _response.RevivalEventUser;
                receivablePointBonusCount = _response.ReceivablePointBonusCount;
                receivableRankingBonusCount = _response.ReceivableRankingBonusCount;
                UpdateAllReceiveButtonStatus();
                // Receiving a Story bonus also opens the unlock modal for that story's chapter and
                // plays its animation.
                if (_receivedPointBonus.Content.ContentType == Content.Type.Story)
                {
                    var mainStory = _receivedPointBonus.Content.Story;
                    var view = PresentModalView<UnlockStoryView>(UnlockStoryView.Prefab);
                    view.SetMainStory(mainStory.Chapter, mainStory);
                    view.PlayAnimation();
                }
            });
        return scrollViewItem;
    }

    private void UpdateAllReceiveButtonStatus()
    {
        // Resets to gray and disabled first, so a count of zero or less, or a tab outside both
        // cases, leaves it disabled.
        receiveAllPointBonusesButton.ChangeButtonType(NavigationButton.ButtonType.SmallGray);
        receiveAllPointBonusesButton.DisableButton();

        switch (originalType)
        {
            case RevivalEventPointBonus.OriginalType.Point:
                if (receivablePointBonusCount > 0)
                {
                    // Yellow and enabled only when the current tab has at least one receivable
                    // bonus.
                    receiveAllPointBonusesButton.ChangeButtonType(NavigationButton.ButtonType.SmallYellow);
                    receiveAllPointBonusesButton.EnableButton();
                }

                break;
            case RevivalEventPointBonus.OriginalType.Ranking:
                if (receivableRankingBonusCount > 0)
                {
                    receiveAllPointBonusesButton.ChangeButtonType(NavigationButton.ButtonType.SmallYellow);
                    receiveAllPointBonusesButton.EnableButton();
                }

                break;
        }
    }

    /// <summary>
    /// Tab handlers passed to eventBonusMenu in onWillAppear.
    /// </summary>
    public void OnClickPointBonus()
    {
        ChangeOriginalType(RevivalEventPointBonus.OriginalType.Point);
    }

    public void OnClickRankingBonus()
    {
        ChangeOriginalType(RevivalEventPointBonus.OriginalType.Ranking);
    }

    public void OnClickReceiveAllBonuses()
    {
        // Asks the server to receive every bonus of the current tab only.
        var request = new RevivalEventReceiveAllBonusesRequest(response.RevivalEvent.Id, originalType);
        CommunicateServer(request, (ServerResponse _response) =>
        {
            var receiveAllBonusesResponse = _response as RevivalEventReceivePointBonusResponse;

            revivalEventUser = receiveAllBonusesResponse.RevivalEventUser;
            receivablePointBonusCount = receiveAllBonusesResponse.ReceivablePointBonusCount;
            receivableRankingBonusCount = receiveAllBonusesResponse.ReceivableRankingBonusCount;

            // Reapplies the unchanged tab so the list is rebuilt with the new state and the button
            // recomputed.
            ChangeOriginalType(originalType);
        });
    }

    public class ParameterKey
    {
        public static readonly string RevivalEventId = "RevivalEventId";

        /// <summary>
        /// Type.Name of a nested type is its simple name, so this key is "OriginalType".
        /// </summary>
        public static readonly string OriginalType = typeof(RevivalEventPointBonus.OriginalType).Name;
    }
}
