/*
 * Lists the user's cards in one of three modes: browse (Index), Exchange or Archive. onWillAppear
 * restores the scroll position and display type passed back from the detail screen, sets up the
 * display type switcher and fetches the card list. onAppear then builds the list, enters Index
 * mode, applies the sort order saved in prefs and restores the scroll position. In Index mode a
 * tap opens CardDetailController. In the other two modes taps toggle a selection, and submit opens
 * a confirm view whose callback refetches the list and returns to the same mode. The sort order is
 * written to prefs whenever the list reports a change.
 */
using System.Collections.Generic;
using UniRx;

public class CardMenuController : AppPrefabController
{
    [UnityEngine.SerializeField] private CardListNavigationMenu cardListNavigationMenu;
    [UnityEngine.SerializeField] private CardListView cardListView;
    [UnityEngine.SerializeField] private CardInfoDisplayTypeSwitcher cardInfoDisplayTypeSwitcher;

    /// <summary>
    /// ScrollBarPos and CardInfoDisplayType arrive back through the return parameter built in
    /// ShowDetail; SortOrderTypePrefKey is used with PrefUtil, not with ControllerParameter.
    /// </summary>
    public static class ParameterKey
    {
        public static readonly string ScrollBarPos = "ScrollBarPos";

        // 初期表示カードによってソートを最適化するため、前回ソートキーを保持する
        public static readonly string SortOrderTypePrefKey = "CardMenu::SortOrderType";

        public static readonly string CardInfoDisplayType = "CardInfoDisplayType";
    }

    public static string PrefabDirPath { get { return "Prefabs/Card"; } }
    public static string PrefabName { get { return "CardMenuController"; } }
    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

    /// <summary>
    /// Index opens card details on tap; Exchange and Archive turn taps into a selection that is
    /// then submitted.
    /// </summary>
    public enum CardListType
    {
        Index,
        Exchange,
        Archive
    }

    private List<UserCard> userCards;
    private CardIdSpecialEffectsMap cardIdSpecialEffectsMap;
    private Dictionary<string, Asset> assetDictionary;

    private CardListType cardListType;

    /// <summary>
    /// Replaced with a new empty list by ResetSelection on every mode change, so SelectItem and
    /// OnClickSubmit need ChangeListType to have run first; onAppear does this through
    /// OnClickIndex.
    /// </summary>
    private List<ScrollViewItem> selectedItems;

    private float cardListViewScrollBarPos = 0;

    /// <summary>
    /// The display types offered by the switcher, in this order, shared by every instance.
    /// </summary>
    private static List<CardInfoDisplayTypeSwitcher.CardInfoDisplayType> cardInfoDisplayTypes =
        new List<CardInfoDisplayTypeSwitcher.CardInfoDisplayType>
        {
            CardInfoDisplayTypeSwitcher.CardInfoDisplayType.Status,
            CardInfoDisplayTypeSwitcher.CardInfoDisplayType.IdolRoad,
            CardInfoDisplayTypeSwitcher.CardInfoDisplayType.Unit
        };

    public override void onWillAppear(GameKit.ControllerParameter controllerParameter, System.Action<GameKit.IControllerTransitionStatus> completion)
    {
        // コントローラの初期化
        CardInfoDisplayTypeSwitcher.CardInfoDisplayType cardInfoDisplayType =
            CardInfoDisplayTypeSwitcher.CardInfoDisplayType.Status;
        // With no parameter, the screen opens at scroll position 0 with the Status display type.
        if (controllerParameter != null)
        {
            cardListViewScrollBarPos = controllerParameter.GetValue<float>(CardMenuController.ParameterKey.ScrollBarPos);
            // The display type is only read when the key is present, so the Status default stays
            // otherwise.
            if (controllerParameter.Keys.Contains(CardMenuController.ParameterKey.CardInfoDisplayType))
            {
                cardInfoDisplayType =
                    controllerParameter.GetValue<CardInfoDisplayTypeSwitcher.CardInfoDisplayType>(
                        CardMenuController.ParameterKey.CardInfoDisplayType);
            }
        }
        // Changing the type in the switcher is forwarded straight to the list view.
        cardInfoDisplayTypeSwitcher.Initialize(
            (type) =>
            {
                cardListView.SetCardInfoDisplayType(type);
            },
            cardInfoDisplayTypes, cardInfoDisplayType);


        // サーバー通信
        CardListRequest request = new CardListRequest();
        request.UserCardAssetCodeKeys = new List<string>() { UserCard.AssetCodeKey.List };
        request.LazyAssetCodeKeys = new string[] { UserCard.AssetCodeKey.List };
        // Completed is reported only after the cards, special effects map and assets are stored;
        // onAppear builds the list from them.
        CommunicateServerOnWillAppear(request, (_response) =>
        {
            var response = _response as CardListResponse;
            this.userCards = response.UserCards;
            this.cardIdSpecialEffectsMap = response.CardIdSpecialEffectsMap;
            this.assetDictionary = response.AssetDictionary;

            completion(GameKit.ControllerTransitionStatus.Completed);
        }, completion);

        // 画面共通UIの初期化
        cardListNavigationMenu.Initialize(OnClickIndex, OnClickExchange, OnClickArchive, OnClickSubmit);
    }

    public override void onAppear()
    {
        // The list is built first, then switched to Index mode, then sorted, and the scroll
        // position is restored last, once the items are in their final order.
        cardListView.Initialize(
            userCards, assetDictionary, cardInfoDisplayTypeSwitcher.CurrentCardInfoDisplayType);

        // 特別仕様(カードにつくマークの表示方法)
        cardListView.SetSpecialEffects(cardIdSpecialEffectsMap);

        // 持ちカード画面
        OnClickIndex();

        // 前の持ちカード管理でのソート条件をロードしてソートする
        string sortOrder = GameKit.PrefUtil.GetString(CardMenuController.ParameterKey.SortOrderTypePrefKey);
        cardListView.OnClickChangeSortOrderType(sortOrder);

        // スクロールポジションを復元
        cardListView.ScrollPosition = cardListViewScrollBarPos;

        if (!TutorialConductor.IsPassedCheckPoint(TutorialConductor.CheckPointType.Road))
        {
            ClearTransitionHistory();

            // The first list item is the tutorial's tap target, and its own onClick is invoked
            // when the guide finishes.
            var scrollViewItem = cardListView.ScrollViewItems[0] as ButtonScrollViewItem;

            // チュートリアル通知
            TutorialConductor.ViewPopupAsObservable(this, TutorialPopupTaskHolder.TaskType.CardMenu)
                .SelectMany(_ => TutorialConductor.PassTutorialAsObservable(TutorialConductor.TutorialType.CardMenu))
                .SelectMany(_ => TutorialConductor.ViewTapGuideAsObservable(scrollViewItem))
                .Subscribe(_ =>
            {
                scrollViewItem.onClick(scrollViewItem);
            });
        }
    }

    /// <summary>
    /// 一覧ボタンを押す
    /// </summary>
    public void OnClickIndex()
    {
        ChangeListType(CardListType.Index);
    }

    /// <summary>
    /// 交換ボタンを押す
    /// </summary>
    public void OnClickExchange()
    {
        ChangeListType(CardListType.Exchange);
    }

    /// <summary>
    /// 整理ボタンを押す
    /// </summary>
    public void OnClickArchive()
    {
        ChangeListType(CardListType.Archive);
    }

    /// <summary>
    /// Exchange and Archive set up the list identically; they differ only in which confirm view
    /// OnClickSubmit opens. Each change also drops the current selection and reinstalls the handler
    /// that saves the sort order to prefs.
    /// </summary>
    private void ChangeListType(CardListType cardListType)
    {
        this.cardListType = cardListType;

        switch (cardListType)
        {
            case CardListType.Index:
                cardListView.OnClickItem = ShowDetail;
                cardListNavigationMenu.HideSubmitButton();
                cardListView.HideLockedUnitLabels();
                break;
            case CardListType.Exchange:
                cardListView.OnClickItem = SelectItem;
                cardListNavigationMenu.ShowSubmitButton();
                cardListView.ShowLockedUnitLabels();
                break;
            case CardListType.Archive:
                cardListView.OnClickItem = SelectItem;
                cardListNavigationMenu.ShowSubmitButton();
                cardListView.ShowLockedUnitLabels();
                break;
        }

        ResetSelection();

        // ソート条件を取得しておき、次の画面表示時に前の画面でのソート条件に従ってソートする
        cardListView.OnChangeSortOrderType = (string _sortOrderType) =>
        {
            GameKit.PrefUtil.SetValue(CardMenuController.ParameterKey.SortOrderTypePrefKey, _sortOrderType);
        };
    }

    /// <summary>
    /// 送信ボタンを押す
    /// </summary>
    public void OnClickSubmit()
    {
        // Collects the cards of the selected items in the order they were selected; in Index mode
        // neither case matches, so nothing is shown.
        List<UserCard> userCards = new List<UserCard>();
        foreach (ScrollViewItem item in selectedItems)
        {
            userCards.Add(item.gameObject.GetComponent<CardViewModel>().UserCard);
        }

        switch (cardListType)
        {
            case CardListType.Exchange:
                ShowExchangeConfirmView(userCards);
                break;
            case CardListType.Archive:
                ShowArchiveConfirmView(userCards);
                break;
        }
    }

    /// <summary>
    /// Refetches after an exchange or archive, rebuilding the list and re-entering the same mode,
    /// which clears the selection. The saved sort and scroll position are then reapplied so the
    /// view stays where it was. The new asset dictionary goes to the list view but is not stored in
    /// assetDictionary.
    /// </summary>
    private void UpdateCardList(CardListType cardListType)
    {
        // スクロールポジションを保存
        this.cardListViewScrollBarPos = cardListView.ScrollPosition;

        CardListRequest request = new CardListRequest();
        request.UserCardAssetCodeKeys = new List<string>() { UserCard.AssetCodeKey.List };
        request.LazyAssetCodeKeys = new string[] { UserCard.AssetCodeKey.List };
        CommunicateServer(request, (_response) =>
        {
            var response = _response as CardListResponse;
            this.userCards = response.UserCards;
            this.cardIdSpecialEffectsMap = response.CardIdSpecialEffectsMap;

            cardListView.Initialize(
                userCards, response.AssetDictionary, cardInfoDisplayTypeSwitcher.CurrentCardInfoDisplayType);

            // 特別仕様(カードにつくマークの表示方法)
            cardListView.SetSpecialEffects(cardIdSpecialEffectsMap);

            ChangeListType(cardListType);

            // 前の持ちカード管理でのソート条件をロードしてソートする
            string sortOrder = GameKit.PrefUtil.GetString(CardMenuController.ParameterKey.SortOrderTypePrefKey);
            cardListView.OnClickChangeSortOrderType(sortOrder);

            // スクロールポジションを復元
            cardListView.ScrollPosition = cardListViewScrollBarPos;
        });
    }

    private void ShowExchangeConfirmView(List<UserCard> userCards)
    {
        CardExchangeConfirmView cardExchangeConfirmView =
            PresentModalView<CardExchangeConfirmView>(CardExchangeConfirmView.Prefab, true);
        // Once the confirm view calls back, the list is refetched and stays in Exchange mode.
        cardExchangeConfirmView.Initialize(userCards, () =>
        {
            UpdateCardList(CardListType.Exchange);
        });
    }

    private void ShowArchiveConfirmView(List<UserCard> userCards)
    {
        CardArchiveConfirmView cardArchiveConfirmView =
            PresentModalView<CardArchiveConfirmView>(CardArchiveConfirmView.Prefab, true);
        // Once the confirm view calls back, the list is refetched and stays in Archive mode.
        cardArchiveConfirmView.Initialize(userCards, () =>
        {
            UpdateCardList(CardListType.Archive);
        });
    }

    /// <summary>
    /// Deselecting is always allowed; selecting is refused for a card in a locked unit or under
    /// locked management. Example: two selected, one removed leaves one, so submit stays enabled;
    /// removing the last disables it.
    /// </summary>
    private void SelectItem(ScrollViewItem scrollViewItem)
    {
        CardSelectedFunction cardSelectedFunction = scrollViewItem.gameObject.GetComponent<CardSelectedFunction>();
        UserCard userCard = scrollViewItem.gameObject.GetComponent<CardViewModel>().UserCard;

        if (selectedItems.Contains(scrollViewItem))
        {
            // 選択解除
            cardSelectedFunction.ChangeSelected(false);
            selectedItems.Remove(scrollViewItem);
        }
        else if(!userCard.CardUnitInfo.InLockedUnit && !userCard.CardManagementInfo.InLockedManagement)
        {
            // 選択
            cardSelectedFunction.ChangeSelected(true);
            selectedItems.Add(scrollViewItem);
        }

        if (selectedItems.Count > 0)
        {
            cardListNavigationMenu.EnableSubmitButton();
        }
        else
        {
            cardListNavigationMenu.DisableSubmitButton();
        }
    }

    /// <summary>
    /// The detail screen gets the tapped card's id and the ids of all cards in the order of
    /// userCards, with no UserCardIndex, so it finds the position by id.
    /// </summary>
    private void ShowDetail(ScrollViewItem scrollViewItem)
    {
        UserCard userCard = ComponentUtil.GetComponent<CardViewModel>(scrollViewItem.gameObject).UserCard;

        GameKit.ControllerParameter cp = CreateControllerParameterAddedReturnAction();
        cp.Add(CardDetailController.ParameterKey.UserCardID, userCard.CardId);

        List<int> cardIds = new List<int>();
        foreach (UserCard c in userCards)
        {
            cardIds.Add(c.CardId);
        }
        cp.Add(CardDetailController.ParameterKey.UserCardIDs, cardIds);

        // スクロールポジション保存
        // 戻ってきたときにスクロールポジションを復元する
        GameKit.ControllerParameter returnParam = new GameKit.ControllerParameter();
        returnParam.Add(CardMenuController.ParameterKey.ScrollBarPos, cardListView.ScrollPosition);
        returnParam.Add(CardMenuController.ParameterKey.CardInfoDisplayType, cardInfoDisplayTypeSwitcher.CurrentCardInfoDisplayType);
        cp.BackKeyAction = () =>
        {
            AppApplication.SwitchController<CardMenuController>(returnParam);
        };

        AppApplication.SwitchController<CardDetailController>(cp);
    }

    /// <summary>
    /// Clears the selected look on every item as well as the list, so no item still appears
    /// selected after a mode change or a rebuild.
    /// </summary>
    private void ResetSelection()
    {
        selectedItems = new List<ScrollViewItem>();
        foreach (ScrollViewItem item in cardListView.ScrollViewItems)
        {
            ComponentUtil.GetComponent<CardSelectedFunction>(item.gameObject).ChangeSelected(false);
        }
        cardListNavigationMenu.DisableSubmitButton();
    }
}
