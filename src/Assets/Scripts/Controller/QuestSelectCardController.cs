/*
 * Lists the player's cards and, when one is tapped, tells the server which card was chosen and
 * moves to the quest list. onWillAppear stores the quest category passed in, requests the card
 * list with the list asset-code key, and keeps the returned cards and asset dictionary. onAppear
 * then builds one scroll item per card from them, and the tap handler forwards the stored category
 * to QuestListController.
 */
using System;
using GameKit;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アクションドレフェス：クエスト選択画面コントローラ
/// </summary>
public class QuestSelectCardController : AppPrefabController
{
    /// <summary>アクションドレフェス：クエスト選択プレハブへのパス</summary>
    public static string PrefabDirPath { get { return "Prefabs/QuestList"; } }

    /// <summary>アクションドレフェス：クエスト選択プレハブ名</summary>
    public static string PrefabName { get { return "QuestSelectCardController"; } }

    /// <summary>パラメータキー</summary>
    public class ParameterKey
    {
        /// <summary>
        /// The key is the QuestCategory type name, so the caller and this controller share it
        /// without a separate string literal.
        /// </summary>
        public static readonly string QuestCategory = typeof(QuestCategory).Name;
    }

    // カードリストビュー
    [SerializeField]
    private GKUIScrollView scrollView;

    //ユーザーの所持カードリスト
    private List<UserCard> cards = default(List<UserCard>);
    private Dictionary<string,Asset> assetDictionary = default(Dictionary<string,Asset>);
    private QuestCategory questCategory;

    public override void onWillAppear (GameKit.ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        questCategory = controllerParameter.GetValue<QuestCategory> (ParameterKey.QuestCategory);

        var request = new CardListRequest ();
        request.UserCardAssetCodeKeys = new List<string> () { UserCard.AssetCodeKey.List };
        CommunicateServerOnWillAppear (request,
        (response) =>
        {
            // Cards and assets are stored before completion so that onAppear has them; the cast
            // assumes the request produced a CardListResponse.
            cards = (response as CardListResponse).UserCards;
            assetDictionary = (response as CardListResponse).AssetDictionary;
            completion (ControllerTransitionStatus.Completed);
        }, completion);
    }

    public override void onAppear ()
    {
        SetupScrollView ();
    }

    /// <summary>
    /// View表示の初期化
    /// </summary>
    private void SetupScrollView ()
    {
        // A null card list leaves the scroll view uninitialized, while an empty list initializes
        // it with no items.
        if (cards != null)
        {
            List<ScrollViewItem> scrollViewItems = new List<ScrollViewItem>();
            foreach (var card in cards)
            {
                scrollViewItems.Add(this.CreateScrollViewItem(card));
            }
            scrollView.Initialize(scrollViewItems);
        }
    }

    private ScrollViewItem CreateScrollViewItem(UserCard card)
    {
        GameObject prefab = scrollView.ScrollViewItemPrefab;
        // Each item is instantiated from the scroll view's own item prefab under this controller's
        // object, then given its card, the shared asset dictionary and an unselected state.
        GameObject gameObject = GameObjectUtil.CreateGameObject(prefab, this.gameObject);
        var cardVM = ComponentUtil.GetComponent<CardViewModel>(gameObject);
        cardVM.AssetDictionary = assetDictionary;
        cardVM.UserCard = card;
        var item = gameObject.GetComponent<ButtonScrollViewItem>();
        var comp = ComponentUtil.GetComponent<CardSelectedFunction>(gameObject);
        comp.ChangeSelected(false);

        item.onClick = delegate (ScrollViewItem _scrollViewItem)
        {
            var buttonItem = (ButtonScrollViewItem)_scrollViewItem;
            // The card for the request is read from the tapped item's CardViewModel.
            var cardViewModel = ComponentUtil.GetComponent<CardViewModel>(_scrollViewItem.gameObject);
            var selectedCard = cardViewModel.UserCard;
            var request = new CardSelectProduceRequest(selectedCard.CardId);
            // Switching to the quest list happens only inside the callback, after the selection
            // request has returned.
            CommunicateServer(request, (_response) =>
            {
                var parameter = new ControllerParameter();
                parameter.Add(QuestListController.ParameterKey.QuestCategory, this.questCategory);
                AppApplication.SwitchController<QuestListController>(parameter);
            });

        };
        return item;
    }
}
