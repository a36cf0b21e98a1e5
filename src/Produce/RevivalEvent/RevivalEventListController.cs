/*
 * Lists revival events grouped by the year their original event ended. A popup selector picks the
 * year and a scroll view shows that year's events. onWillAppear fetches the list, builds the year
 * map and chooses an initial focus event, then completes. onAppear fills the selector and selects
 * the focus event's year, which rebuilds the scroll view through OnSelected. Items come from an
 * active or inactive prefab. A visibility notifier loads lazy assets for items near the visible
 * area and unloads them for the rest. Tapping an event opens its hub if it is active, or a preview
 * otherwise.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using GameKit;
using UnityEngine;

public class RevivalEventListController : AppPrefabController
{
    public static class ParameterKey
    {
        public static readonly string FocusRevivalEventId = "FocusRevivalEventId";
    }

    public static string PrefabDirPath
    {
        get { return "Prefabs/RevivalEvent"; }
    }

    public static string PrefabName
    {
        get { return "RevivalEventListController"; }
    }

    protected override string BGMAssetCode
    {
        get { return PreloadAssetCodes.BGMMain; }
    }

    [SerializeField]
    private PopupTextSelector eventTermSelector;

    [SerializeField]
    private UILabel scrollViewHeader;

    [SerializeField]
    private ListScrollView scrollView;

    [SerializeField]
    private RevivalEventScrollViewItem activeItemPrefab;

    [SerializeField]
    private RevivalEventScrollViewItem notActiveItemPrefab;

    private RevivalEventListResponse response;

    private Dictionary<string, List<RevivalEvent>> yearEventMap;

    private RevivalEvent initialFocus;

    private string selected;

    private ScrollViewItemVisibleChangeNotifier scrollViewItemVisibleChangeNotifier;

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        // Stays 0 when no parameter object is given.
        int focusRevivalEventId = 0;
        if (controllerParameter != null) {
            focusRevivalEventId = controllerParameter.GetValue<int>(ParameterKey.FocusRevivalEventId);
        }
        CommunicateServerOnWillAppear(new RevivalEventListRequest(), _response => {
            response = _response as RevivalEventListResponse;

            // 終了年ごとの復刻イベントリストを作成
            yearEventMap = new Dictionary<string, List<RevivalEvent>>();
            foreach (var revivalEvent in response.RevivalEvents) {
                // The key is the localized year text. Events whose EndedAt falls in the same year
                // share one list, kept in response order.
                string key = string.Format(AppLocalization.Dictionary.TimeYearsFormat, revivalEvent.EventInfo.EndedAt.Year);
                if (!yearEventMap.ContainsKey(key)) {
                    yearEventMap.Add(key, new List<RevivalEvent>());
                }
                yearEventMap[key].Add(revivalEvent);
            }

            // 初期フォーカス対象を選定
            RevivalEvent active = null;
            // An event matching the requested id becomes the focus. Otherwise the focus falls back
            // to the active event; later active events overwrite earlier ones, so the last one in
            // response order wins.
            foreach (var revivalEvent in response.RevivalEvents) {
                RevivalEventUser revivalEventUser;
                // When no user entry exists, revivalEventUser stays null and the event is treated
                // as inactive.
                response.RevivalEventUsers.TryGetValue(revivalEvent.Id, out revivalEventUser);

                if (revivalEvent.Id == focusRevivalEventId) {
                    initialFocus = revivalEvent;
                }
                if (revivalEventUser != null && revivalEventUser.Active) {
                    active = revivalEvent;
                }
            }
            if (initialFocus == null && active != null) {
                initialFocus = active;
            }

            completion(ControllerTransitionStatus.Completed);
        }, completion);
    }

    public override void onAppear()
    {
        // With no events, the selector is never initialized and no scroll view is built. Without a
        // focus, the first key in the map's enumeration is selected.
        if (yearEventMap.Count > 0) {
            List<string> keys = new List<string>(yearEventMap.Keys);
            eventTermSelector.Initialize(keys, false, null, null, OnSelected);

            if (initialFocus == null) {
                eventTermSelector.Select(keys[0]);
            }
            else {
                // Rebuilds the key with the same format as the grouping, so it matches an existing
                // map entry. Selecting it triggers OnSelected.
                string key = string.Format(AppLocalization.Dictionary.TimeYearsFormat, initialFocus.EventInfo.EndedAt.Year);
                eventTermSelector.Select(key);
            }
        }

        if (response.RevivalEventFirstPlay) {
            // The first-play popup is shown with an empty completion callback.
            TutorialConductor.ViewPopup(this, TutorialPopupTaskHolder.TaskType.RevivalEvent1_1, response.AssetDictionary, () => { });
        }
    }

    private void SetUpScrollView(List<RevivalEvent> revivalEvents)
    {
        // Before rebuilding for another year, the previous notifier hides the items it still sees
        // as visible and unloads their lazy assets.
        if (scrollViewItemVisibleChangeNotifier != null) {
            var visibleItems = scrollViewItemVisibleChangeNotifier.FindVisibleItems();
            if (visibleItems != null) {
                foreach (var item in visibleItems) {
                    OnChangeItemInvisible(item);
                }
            }
        }

        UIWidget initialFocusItem = null;
        var items = new List<UIWidget>();
        foreach (var revivalEvent in revivalEvents) {
            RevivalEventUser revivalEventUser = null;
            Campaign campaign = null;
            response.RevivalEventUsers.TryGetValue(revivalEvent.Id, out revivalEventUser);
            response.Campaigns.TryGetValue(revivalEvent.CampaignId, out campaign);

            var item = CreateScrollViewItem(revivalEvent, revivalEventUser, campaign);
            // Remembers the focus event's widget so the scroll view can start at it. If the focus
            // belongs to another year, it stays null.
            if (initialFocus != null && revivalEvent.Id == initialFocus.Id) {
                initialFocusItem = item;
            }
            items.Add(item);
        }
        scrollView.Initialize(items, initialFocusItem);

        // A new notifier tracks the new items and rechecks visibility through IsItemVisible on
        // every scroll position change.
        scrollViewItemVisibleChangeNotifier = new ScrollViewItemVisibleChangeNotifier(items, OnChangeItemVisible, OnChangeItemInvisible, IsItemVisible);
        scrollView.OnChangeScrollPosition = _rect => {
            scrollViewItemVisibleChangeNotifier.UpdateVisibleItems();
        };
    }

    private UIWidget CreateScrollViewItem(RevivalEvent revivalEvent, RevivalEventUser revivalEventUser, Campaign campaign)
    {
        // Uses the inactive prefab by default. The active one is used only when a user record
        // exists and is Active.
        var gameObject = notActiveItemPrefab.gameObject;
        if (revivalEventUser != null && revivalEventUser.Active) {
            gameObject = activeItemPrefab.gameObject;
        }

        var itemObject = GameObjectUtil.CreateGameObject(
            gameObject,
            scrollView.gameObject);

        var item = itemObject.GetComponent<RevivalEventScrollViewItem>();
        item.Initialize(revivalEvent, revivalEventUser, campaign, response.AssetDictionary, OnClickRevivalEvent);
        // Returns the UIWidget on the same object as the initialized item.
        return itemObject.GetComponent<UIWidget>();
    }

    private void OnSelected(string selected)
    {
        this.selected = selected;
        // Looks up the chosen year's list, rebuilds the scroll view and sets the header text to
        // that year.
        SetUpScrollView(yearEventMap[selected]);
        UIUtil.TrySetText(scrollViewHeader, string.Format(AppLocalization.Dictionary.RevivalEventOriginallyPeriodTitleFormat, selected));
    }

    private void OnClickRevivalEvent(RevivalEvent revivalEvent)
    {
        var param = CreateControllerParameterAddedReturnAction();
        // The back key from the opened screen returns here with this event as focus, so its year
        // and item are selected again.
        param.BackKeyAction = () => {
            AppApplication.SwitchController<RevivalEventListController>(new ControllerParameter() {
                {ParameterKey.FocusRevivalEventId, revivalEvent.Id},
            }, true);
        };
        RevivalEventUser revivalEventUser = null;
        response.RevivalEventUsers.TryGetValue(revivalEvent.Id, out revivalEventUser);
        // Active events open the event hub; all others open the preview. Both receive the event
        // id.
        if (revivalEventUser != null && revivalEventUser.Active) {
            param.Add(RevivalEventController.ParameterKey.RevivalEventId, revivalEvent.Id);
            AppApplication.SwitchController<RevivalEventController>(param);
        }
        else {
            param.Add(RevivalEventPreviewController.ParameterKey.RevivalEventId, revivalEvent.Id);
            AppApplication.SwitchController<RevivalEventPreviewController>(param);
        }
    }

    public void OnClickRule()
    {
        string url = AppLocalization.Dictionary.RevivalEventRuleURL;
        Service<BrowserService>.SharedInstance.OpenURL(url, null, true);
    }

    private bool IsItemVisible(UIWidget item)
    {
        // Adds the item's local y to the scroll view's offset. With a panel height of 800, an item
        // counts as visible while that sum is within ±600.
        var calcedY = item.transform.localPosition.y + scrollView.transform.localPosition.y;
        var panelHeight = scrollView.GetComponent<UIPanel>().height;
        return Mathf.Abs(calcedY) < panelHeight * 0.75f;
    }

    private void OnChangeItemVisible(UIWidget item)
    {
        // The item is activated before its assets load. The invisible path below reverses this,
        // unloading first and then deactivating.
        UIUtil.TrySetActive((MonoBehaviour)item, true);
        var viewModel = item.GetComponent<CampaignViewModel>();
        viewModel.LoadLazyAssets();
    }

    private void OnChangeItemInvisible(UIWidget item)
    {
        var viewModel = item.GetComponent<CampaignViewModel>();
        viewModel.UnloadLazyAssets();
        UIUtil.TrySetActive((MonoBehaviour)item, false);
    }
}
