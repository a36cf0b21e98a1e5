/*
 * Lets the user pick one card from a list the caller passes in. The choice is handed back by
 * adding the card's id to a list the caller supplied under SelectedCardIds, then going back.
 * onWillAppear copies every input from the parameter, sets up the display-type switcher and
 * chooses a background by caller type. The transition completes only after that preloaded
 * background asset is fetched. onAppear fills the card list and restores the sort order saved in
 * preferences; later sort changes are saved under the caller-supplied key. A long press fetches
 * the card's detail and shows it in a modal, and dragging on that item stays off until the modal
 * closes.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnitSelectCardController : AppPrefabController
{
  /// <summary>
  /// Identifies the calling screen. Only QuestUnit gets its own background; the other values share
  /// a grey-tinted one.
  /// </summary>
  public enum FromControllerType
  {
    QuestUnit,
    DrefesUnit,
    LiveUnit,
  }

  // UI Elements

  [SerializeField]
  private CardListView cardListView;
  [SerializeField]
  private CardInfoDisplayTypeSwitcher cardInfoDisplayTypeSwitcher;

  // User Data

  private GameKit.ControllerParameter parameter;
  private List<UserCard> userCards;
  private Dictionary<string, Asset> assetDictionary;
  /// <summary>
  /// Supplied by the caller, so each calling screen keeps its own saved sort order.
  /// </summary>
  private string sortOrderTypePrefKey;
  private List<string> additionalSort;
  private CardIdSpecialEffectsMap cardIdSpecialEffectsMap;


  // Progress

  public static string PrefabDirPath { get { return "Prefabs/Unit"; } }

  public static string PrefabName { get { return "UnitSelectCardController"; } }

  public CardInfoDisplayTypeSwitcher.CardInfoDisplayType CurrentCardInfoDisplayType
  {
    get { return cardInfoDisplayTypeSwitcher.CurrentCardInfoDisplayType; }
  }

  public override void onWillAppear
    (
        GameKit.ControllerParameter controllerParameter,
        System.Action<GameKit.IControllerTransitionStatus> completion
    )
  {
    parameter = controllerParameter;
    userCards = controllerParameter.GetValue<List<UserCard>>(ParameterKey.UserCards);
    cardIdSpecialEffectsMap = controllerParameter.GetValue<CardIdSpecialEffectsMap>(ParameterKey.CardIdSpecialEffectsMap);
    assetDictionary = controllerParameter.GetValue<Dictionary<string, Asset>>(ParameterKey.AssetDictionary);
    sortOrderTypePrefKey = controllerParameter.GetValue<string>(ParameterKey.SortOrderTypePrefKey);
    var fromControllerType = controllerParameter.GetValue<FromControllerType>(ParameterKey.FromControllerType);
    additionalSort = controllerParameter.GetValue<List<string>>(ParameterKey.AdditionalSort);
    // The callback forwards each display-type change to the card list, and only does so when
    // cardListView is assigned.
    cardInfoDisplayTypeSwitcher.Initialize(type =>
    {
      if (cardListView != null)
      {
        cardListView.SetCardInfoDisplayType(type);
      }
    }, controllerParameter.GetValue<List<CardInfoDisplayTypeSwitcher.CardInfoDisplayType>>(ParameterKey.CardInfoDisplayTypes), controllerParameter.GetValue<CardInfoDisplayTypeSwitcher.CardInfoDisplayType>(ParameterKey.CurrentCardInfoDisplayType));

    string assetCode;
    // Only QuestUnit uses Background5 untinted. DrefesUnit and LiveUnit both fall to the else
    // branch.
    if (fromControllerType == FromControllerType.QuestUnit)
    {
      assetCode = PreloadAssetCodes.Background5;
    }
    else
    {
      assetCode = PreloadAssetCodes.Background28;

      // デフェスや対コラボはグレーの背景を使用
      backgroundTexture.color = new Color(0.5f, 0.5f, 0.5f);
    }

    GameKit.Service<PreloadAssetService>.SharedInstance.GetAsset(assetCode, _asset =>
    {
      SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());
      // Completion waits for the background asset, so the screen appears with its background
      // already set.
      completion(GameKit.ControllerTransitionStatus.Completed);
    });
  }

  public override void onAppear()
  {
    cardListView.Initialize(userCards, assetDictionary, cardInfoDisplayTypeSwitcher.CurrentCardInfoDisplayType, additionalSort);
    cardListView.OnClickItem = OnClickScrollViewItem;
    cardListView.OnLongPressItem = OnLongPressScrollViewItem;
    cardListView.OnChangeSortOrderType = _sortOrderType =>
    {
      GameKit.PrefUtil.SetValue(sortOrderTypePrefKey, _sortOrderType);
    };

    // Reads the sort order saved under the caller's key and applies it through the list's
    // sort-change handler.
    var sortOrderType = GameKit.PrefUtil.GetString(sortOrderTypePrefKey);
    cardListView.OnClickChangeSortOrderType(sortOrderType);
    cardListView.SetSpecialEffects(cardIdSpecialEffectsMap);
  }

  public void OnClickScrollViewItem(ScrollViewItem item)
  {
    var userCard = ComponentUtil.GetComponent<CardViewModel>(item.gameObject).UserCard;
    // Adds to the caller's own list object before going back, so the previous screen finds the new
    // id when it resumes.
    var cardIds = parameter.GetValue<List<int>>(ParameterKey.SelectedCardIds);
    cardIds.Add(userCard.CardId);

    OnClickBack();
  }

  public void OnLongPressScrollViewItem(ScrollViewItem item)
  {
    // Dragging is turned off on the pressed item and is turned back on only by the modal's close
    // delegate.
    var dragScrollView = item.GetComponent<UIDragScrollView>();
    dragScrollView.enabled = false;

    var userCard = ComponentUtil.GetComponent<CardViewModel>(item.gameObject).UserCard;
    var request = new CardDetailRequest(userCard.CardId);
    // These four card image keys are requested as lazy assets for the detail modal.
    request.LazyAssetCodeKeys = new List<string>()
    {
      UserCard.AssetCodeKey.Detail,
      UserCard.AssetCodeKey.Sd,
      UserCard.AssetCodeKey.DetailNormal,
      UserCard.AssetCodeKey.SdNormal,
    };
    CommunicateServer(request, Loading.LoadingViewType.Mini, (ServerResponse _response) =>
    {
      var cardDetailResponse = _response as CardDetailResponse;
      var cardInfoView = PresentModalView<CardInfoView>(CardInfoView.Prefab, true, true);
      cardInfoView.Initialize(cardDetailResponse.UserCard);
      cardInfoView.AddOnCloseDelegate(_layer =>
      {
        dragScrollView.enabled = true;
      });
    }, true);
  }

  public static class ParameterKey
  {
    public static readonly string SelectedCardIds = "SelectedCardIds";
    public static readonly string UserCards = "UserCards";
    public static readonly string AssetDictionary = "AssetDictionary";
    public static readonly string FromControllerType = "FromControllerType";
    public static readonly string SortOrderTypePrefKey = "SortOrderTypePrefKey";
    public static readonly string AdditionalSort = "AdditionalSort";
    public static readonly string CardInfoDisplayTypes = "CardInfoDisplayTypes";
    public static readonly string CurrentCardInfoDisplayType = "CurrentCardInfoDisplayType";
    public static readonly string CardIdSpecialEffectsMap = "CardIdSpecialEffectsMap";
  }
}
