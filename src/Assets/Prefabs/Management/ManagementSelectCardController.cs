/*
 * Lists the player's cards so that one can be picked for a management run. The cards, the assets
 * and the special-effect map all come in through controller parameters. onWillAppear stores them
 * and sets up the display-type switcher. It reports the transition complete only once the
 * preloaded background has loaded. onAppear fills the card list, restores the saved sort order and
 * marks the cards' special effects. A tap passes the card to OnSelect, and a long press fetches
 * the card's details and shows them in a modal.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class ManagementSelectCardController : AppPrefabController
{
    public static class ValueKey
    {
        /// <summary>
        /// A preference key, so the last sort order persists across instances of this controller.
        /// </summary>
        public static readonly string SortOrderTypePrefKey = "ManagementSelectCardController::SortOrderType";
    }
    
    public static class ParameterKey
    {
        public static readonly string UserCards = "UserCards";
        public static readonly string AssetDictionary = "AssetDictionary";
        public static readonly string CardIdSpecialEffectsMap = "CardIdSpecialEffectsMap";
    }
    
    [SerializeField]
    private CardListView cardListView;
    [SerializeField]
    private CardInfoDisplayTypeSwitcher cardInfoDisplayTypeSwitcher;

    private List<UserCard> userCards;
    private Dictionary<string, Asset> assetDictionary;
    private CardIdSpecialEffectsMap cardIdSpecialEffectsMap;
    
    /// <summary>
    /// Only these two display types are offered by the switcher here.
    /// </summary>
    private static List<CardInfoDisplayTypeSwitcher.CardInfoDisplayType> cardInfoDisplayTypes =
        new List<CardInfoDisplayTypeSwitcher.CardInfoDisplayType>
        {
            CardInfoDisplayTypeSwitcher.CardInfoDisplayType.Status,
            CardInfoDisplayTypeSwitcher.CardInfoDisplayType.IdolRoad,
        };
    
    public static string PrefabDirPath
    {
        get
        {
            return "Prefabs/Management";
        }
    }

    public static string PrefabName
    {
        get
        {
            return "ManagementSelectCardController";
        }
    }

    /// <summary>
    /// Set by the controller that opened this one. While it is null, tapping a card does nothing.
    /// </summary>
    public Action<UserCard> OnSelect { get; set; }

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        userCards = controllerParameter.GetValue<List<UserCard>>(ParameterKey.UserCards);
        assetDictionary = controllerParameter.GetValue<Dictionary<string, Asset>>(ParameterKey.AssetDictionary);
        cardIdSpecialEffectsMap = controllerParameter.GetValue<CardIdSpecialEffectsMap>(ParameterKey.CardIdSpecialEffectsMap);
        
        cardInfoDisplayTypeSwitcher.Initialize(_type =>
        {
            if (cardListView != null)
            {
                cardListView.SetCardInfoDisplayType(_type);
            }
        }, cardInfoDisplayTypes);
        
        Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Background28, _asset =>
        {
            SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());
            
            // Completion waits for the background, so the screen appears only with its background
            // set.
            completion(ControllerTransitionStatus.Completed);
        });
    }

    public override void onAppear()
    {
        cardListView.Initialize(userCards, assetDictionary, cardInfoDisplayTypeSwitcher.CurrentCardInfoDisplayType);
        cardListView.OnClickItem = OnClickScrollViewItem;
        cardListView.OnLongPressItem = OnLongPressScrollViewItem;
        // Every sort change is saved, so the next instance can restore it below.
        cardListView.OnChangeSortOrderType = _sortOrderType =>
        {
            PrefUtil.SetValue(ValueKey.SortOrderTypePrefKey, _sortOrderType);
        };

        // 選択していたソート条件を読み込む
        string latestSortOrderType = PrefUtil.GetString(ValueKey.SortOrderTypePrefKey);
        // Whatever GetString returns when nothing has been saved is passed on unchanged.
        cardListView.OnClickChangeSortOrderType(latestSortOrderType);
        
        // 特技チェック
        cardListView.SetSpecialEffects(cardIdSpecialEffectsMap);
    }

    public void OnClickScrollViewItem(ScrollViewItem item)
    {
        var userCard = item.GetComponent<CardViewModel>().UserCard;

        if (OnSelect != null)
        {
            OnSelect(userCard);
        }
    }

    public void OnLongPressScrollViewItem(ScrollViewItem item)
    {
        var dragScroll = item.GetComponent<UIDragScrollView>();
        // Drag scrolling on the pressed item is turned off during the request and turned on again
        // when the info view closes.
        dragScroll.enabled = false;
        
        var userCard = item.GetComponent<CardViewModel>().UserCard;
        var request = new CardDetailRequest(userCard.CardId);
        // Asks for the detail and SD assets, in both their plain and Normal forms, to be loaded
        // lazily with the card detail.
        request.LazyAssetCodeKeys =
            new List<string>
            {
                UserCard.AssetCodeKey.Detail,
                UserCard.AssetCodeKey.Sd,
                UserCard.AssetCodeKey.DetailNormal,
                UserCard.AssetCodeKey.SdNormal,
            };
        CommunicateServer(request, Loading.LoadingViewType.Mini, _response =>
        {
            var response = _response as CardDetailResponse;
            
            var cardInfoView = PresentModalView<CardInfoView>(CardInfoView.Prefab);
            cardInfoView.Initialize(response.UserCard);
            cardInfoView.AddOnCloseDelegate(_layer =>
            {
                dragScroll.enabled = true;
            });
		}, true);
    }
}
