/*
 * Lists cards in a scroll view, grouped under one header per form and split into rows of up to
 * six, and lets the player pick one. Initialize stores the data and builds the list at once, so
 * every dictionary must already cover every card. Tapping a card fetches its big image from the
 * server and opens a confirm view; confirming passes the card ID to onSubmit and closes this view.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class CardSelectView : TweenView
{
    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject> ("Prefabs/Gacha/CardSelectView"); }
    }

    [SerializeField] private UILabel messageLabel;
    [SerializeField] private CardSelectScrollViewItem scrollViewItem;
    [SerializeField] private CardSelectHeaderScrollViewItem headerScrollViewItem;
    [SerializeField] private VisibleChangeItemSizeListScrollView listScrollView;
    [SerializeField] private GameObject gridGo;

    private List<Card> cards;
    private Dictionary<string, int> CharacterIdYearTypeIdMap;
    private Dictionary<string, string> yearTypeIdNameMap;
    private Dictionary<string, Asset> assetDictionary;
    private Action<int> onSubmit;
    private Action onClickClose;

    public void Initialize(List<Card> cards,
                           Dictionary<string, int> CharacterIdYearTypeIdMap,
                           Dictionary<string, string> yearTypeIdNameMap,
                           Dictionary<string, Asset> assetDictionary,
                           Action<int> onSubmit,
                           Action onClickClose)
    {
        this.cards = cards;
        this.CharacterIdYearTypeIdMap = CharacterIdYearTypeIdMap;
        this.yearTypeIdNameMap = yearTypeIdNameMap;
        this.assetDictionary = assetDictionary;
        this.onSubmit = onSubmit;
        this.onClickClose = onClickClose;
        AddOnCloseDelegate(delegate(UILayerView _layer) {
            if (this.onClickClose != null)
            {
                this.onClickClose();
            }
        });

        SetupScrollView();
    }

    private void SetupScrollView()
    {
        /** 表示アイテムリストの生成 **/
        List<UIWidget> items = new List<UIWidget>();
        // Form id of the group being filled; starting at 0 makes the first card open a new group
        // with a header.
        int current_view_card_form_id = 0;
        List<CardViewModel> cardViewModels = null;

        for (int i = 0; i < cards.Count; i++) {
            // Only adjacent cards are grouped, so cards of one form must arrive together or the
            // header repeats. Example with form ids 1,1,1,1,1,1,1,2: header 1, a row of six, a row
            // of one flushed when form 2 starts, header 2, then the final row of one.
            int card_form_id = CharacterIdYearTypeIdMap[cards[i].CharacterId.ToString()];
            if (current_view_card_form_id != card_form_id) {
                // This check skips the flush for the very first group, when no row exists yet.
                if (!ListUtil.IsNullOrEmpty(cardViewModels)) {
                    items.Add(CreateScrollViewItem(cardViewModels));
                }
                items.Add(CreateHeaderScrollViewItem(yearTypeIdNameMap[card_form_id.ToString()]));
                cardViewModels = new List<CardViewModel>();
                current_view_card_form_id = card_form_id;
            } else if (cardViewModels.Count >= 6) {
                items.Add(CreateScrollViewItem(cardViewModels));
                cardViewModels = new List<CardViewModel>();
            }
            cardViewModels.Add(CreateCardGridButtonItem(cards[i]));
        }

        // 最後の行はループ内で追加されないので、最後に追加する
        items.Add(CreateScrollViewItem(cardViewModels));

        /** scroll view の初期化 **/
        listScrollView.Initialize(items, null, (_widget, _isItemVisible) =>
        {
            // Each list item is either a card row or a header, so visibility goes to whichever
            // component the widget has.
            var item = _widget.GetComponent<CardSelectScrollViewItem>();
            if (item != null) {
                item.SetVisible(_isItemVisible);
            } else {
                var headerItem = _widget.GetComponent<CardSelectHeaderScrollViewItem>();
                headerItem.SetVisible(_isItemVisible);
            }
        });

        // 開始時は全要素見えていないので、明示的にコール
        listScrollView.ReloadVisibleState();
    }

    private CardViewModel CreateCardGridButtonItem(Card card)
    {
        // Each card gets its own copy of gridGo under this view, with a TouchEventListener added
        // so a tap selects that card's ID.
        var obj = GameObjectUtil.CreateGameObject(this.gridGo, this.gameObject);
        var cv = obj.GetComponent<CardViewModel>();
        cv.AssetDictionary = assetDictionary;
        cv.Card = card;
        var obj2 = obj.AddComponent<TouchEventListener>();
        obj2.onClick += (_gameObject, _position) => {
            OnSelect(cv.Card.ID);
        };

        return cv;
    }

    private UIWidget CreateScrollViewItem(List<CardViewModel> cardViewModels)
    {
        // Rows and headers are copies of the serialized templates under this view, handed to the
        // scroll view as UIWidgets.
        var obj = GameObjectUtil.CreateGameObject(scrollViewItem.gameObject, this.gameObject);
        var item = obj.GetComponent<CardSelectScrollViewItem>();
        item.Initialize(cardViewModels);
        return obj.GetComponent<UIWidget>();
    }

    private UIWidget CreateHeaderScrollViewItem(string headerStr)
    {
        var obj = GameObjectUtil.CreateGameObject(headerScrollViewItem.gameObject.gameObject, this.gameObject);
        var item = obj.GetComponent<CardSelectHeaderScrollViewItem>();
        item.Initialize(headerStr);
        return obj.GetComponent<UIWidget>();
    }

    private void OnSelect(int id)
    {
        // The confirm view opens only after the server returns the card's big image and assets,
        // presented modally at ModalLayerL4.
        AppApplication.RootController.CommunicateServer(
            new CardBigImageAndSdRequest(id)
            , (_response) =>
            {
                var response = _response as CardBigImageAndSdResponse;
                CardSelectConfirmView confirmView = AppApplication.RootController.PresentModalView<CardSelectConfirmView>(CardSelectConfirmView.Prefab, LayerDefine.LayerDepth.ModalLayerL4, true, true);
                confirmView.Initialize(response.Card, response.AssetDictionary,
                (cardId) =>
                {
                    if (onSubmit != null)
                    {
                        onSubmit(cardId);
                    }
                    // onSubmit is called before this view starts closing.
                    Close();
                });
            });
    }
}
