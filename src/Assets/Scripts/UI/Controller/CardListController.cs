/*
 * Base for card list screens. onWillAppear fetches the user's cards and assets, and onAppear
 * restores the last chosen sort order and hands it to the popup. ChangeSortOrderType re-sorts the
 * list and rebuilds the scroll view. Each frame, Update loads lazy assets for items near the
 * visible area and unloads them for items that scroll away. Subclasses hook in through
 * PreSetupScrollView, PostSetupScrollView and OnClickScrollViewItem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class CardListController : AppPrefabController
{
    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

    [SerializeField] protected GKUIScrollView scrollView;
    [SerializeField] protected PopupListButton orderTypePopupListButton;
    protected ControllerParameter parameter;
    protected UserCardList cardList;
    protected Dictionary<string, Asset> assetDictionary;
    protected List<ScrollViewItem> scrollViewItems;
    protected string currentOrderTypeKey;
    protected string currentOrderType;

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        parameter = controllerParameter;
        var request = new CardListRequest();
        request.UserCardAssetCodeKeys = new List<string>(){ UserCard.AssetCodeKey.List };
        request.LazyAssetCodeKeys = new string[] {
            UserCard.AssetCodeKey.List
        };
        CommunicateServerOnWillAppear(request, (serverResponse) => {
            var userCards = (serverResponse as CardListResponse).UserCards;
            cardList = new UserCardList(userCards);
            assetDictionary = (serverResponse as CardListResponse).AssetDictionary;
            completion(ControllerTransitionStatus.Completed);
        }, completion);
        // The preference key is built from the GameObject name, so each screen with a distinct
        // name keeps its own sort order; a GameObject named CardList uses the key
        // CardList_current_order_type.
        currentOrderTypeKey = gameObject.name + "_current_order_type";
        currentOrderType = PrefUtil.GetString(currentOrderTypeKey);
    }

    public override void onAppear()
    {
        // With nothing stored yet, the first order type of the card list becomes the default.
        if (string.IsNullOrEmpty(currentOrderType)) {
            currentOrderType = cardList.OrderTypes[0];
        }
        orderTypePopupListButton.Initialize(cardList.OrderTypes, ChangeSortOrderType);
        orderTypePopupListButton.ChangeValue(currentOrderType);
    }

    protected HashSet<ScrollViewItem> visibleItems;
    protected virtual void PreSetupScrollView()
    {
    }
    /// <summary>
    /// Runs only from ChangeSortOrderType, so the scroll view is built or rebuilt only when a sort
    /// order is applied.
    /// </summary>
    private void SetupScrollView()
    {
        PreSetupScrollView();
        // The visible set is emptied together with the item list, so Update treats every new item
        // as not yet loaded and loads those near the view on the next frame.
        visibleItems = new HashSet<ScrollViewItem>();
        Resources.UnloadUnusedAssets();
        scrollViewItems = new List<ScrollViewItem>();
        foreach (UserCard card in cardList.UserCards) {
            scrollViewItems.Add(CreateScrollViewItem(card));
        }
        scrollView.Initialize(scrollViewItems);
        PostSetupScrollView();
    }

    protected virtual void PostSetupScrollView()
    {
    }
    private ScrollViewItem CreateScrollViewItem(UserCard card)
    {
        var originalPrefab = scrollView.ScrollViewItemPrefab;
        var gameObject = GameObjectUtil.CreateGameObject(originalPrefab, this.gameObject);

        var viewModel = ComponentUtil.GetComponent<CardViewModel>(gameObject);
        viewModel.AssetDictionary = assetDictionary;
        viewModel.UserCard = card;

        var buttonScrollViewItem = gameObject.GetComponent<ButtonScrollViewItem>();
        // Every item routes its clicks to the virtual OnClickScrollViewItem, which does nothing in
        // this class.
        buttonScrollViewItem.onClick = OnClickScrollViewItem;

        return buttonScrollViewItem;
    }

    protected virtual void OnClickScrollViewItem(ScrollViewItem item)
    {
    }
    public override void OnDisappear()
    {
        // The order is saved again on leaving, so the next visit, reading the same key, restores
        // it.
        PrefUtil.SetValue(currentOrderTypeKey, currentOrderType);
    }
    public void ChangeSortOrderType(string orderType)
    {
        currentOrderType = orderType;
        PrefUtil.SetValue(currentOrderTypeKey, currentOrderType);
        cardList.ChangeSortOrderType(currentOrderType);
        SetupScrollView();
    }

    protected void RefreshListWithServerData(Action completion)
    {
        var request = new CardListRequest();
        request.UserCardAssetCodeKeys = new List<string>(){ UserCard.AssetCodeKey.List };
        CommunicateServer(request, (serverResponse) => {
            var userCards = (serverResponse as CardListResponse).UserCards;
            cardList = new UserCardList(userCards);
            assetDictionary = (serverResponse as CardListResponse).AssetDictionary;
            orderTypePopupListButton.ChangeValue(currentOrderType);
            PrefUtil.SetValue(currentOrderTypeKey, currentOrderType);
            // completion may be null; when given, it runs only after the new list and assets are
            // stored.
            if (completion != null) { completion(); }
        });
    }

    void Update()
    {
        // Both collections stay null until the first SetupScrollView, so nothing is checked before
        // the list exists.
        if (visibleItems == null || scrollViewItems == null) {
            return;
        }

        foreach (var item in scrollViewItems) {
            // The item's x plus the scroll view's x gives the item's scrolled offset. For example,
            // a panel width of 800 gives a limit of 600. An item at x 1000 with the scroll view at
            // -500 has an offset of 500 and is loaded. At -300 the offset would be 700, and the
            // item would be unloaded.
            float diffX = item.transform.localPosition.x + scrollView.GetScrollView().transform.localPosition.x;
            if (Mathf.Abs(diffX) < scrollView.GetScrollView().panel.width * .75f) {
                // Membership in visibleItems makes loading and unloading happen once per entry or
                // exit, not on every frame.
                if (!visibleItems.Contains(item)) {
                    visibleItems.Add(item);
                    item.GetComponent<CardViewModel>().LoadLazyAssets();
                }
            } else {
                if (visibleItems.Contains(item)) {
                    visibleItems.Remove(item);
                    item.GetComponent<CardViewModel>().UnloadLazyAssets();
                }
            }
        }
    }
}
