/*
 * Shows the details of one card. onWillAppear reads the card id and the optional navigation list
 * from the controller parameters, then sends either an album-only request or a full detail
 * request. It stores the response in fields, preloads the character effect animation, and only
 * then completes the transition; onAppear then draws everything from those fields. Arrow
 * navigation, retrieving a card and switching the evolved image each send a new request and redraw
 * through the same fields. Opening the level-up modal with a result, or opening the road screen,
 * sets flags that IsLevelUpOrRoad exposes.
 */
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

public class CardDetailController : AppPrefabController
{
    public static string PrefabDirPath { get { return "Prefabs/Card"; } }
    public static string PrefabName { get { return "CardDetailController"; } }
    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

    /// <summary>
    /// Keys for the ControllerParameter this screen reads. UserCardIDs together with UserCardIndex
    /// drive the prev/next arrows, and any id listed under OnlyAlbumCardIDs is loaded through the
    /// album request instead of the detail request.
    /// </summary>
    public class ParameterKey
    {
        // Common
        public static readonly string UserCardID   = "UserCardID";
        public static readonly string UserCardIDs  = "UserCardIDs";
        public static readonly string UserCardIndex = "UserCardIndex";

        public static readonly string OnlyAlbumCardIDs = "OnlyAlbumCardIDs";
    }

    [SerializeField] private CardViewModel userCardViewModel;
    [SerializeField] private UIButton roadButton;
    [SerializeField] private CardDetailTitle cardDetailTitle;
    [SerializeField] private UITexture cardDetailTexture;
    [SerializeField] private UIButton characterRoomButton;
    [SerializeField] private UIButton retrieveButton;
    [SerializeField] private UIButton retrieveButtonGray;
    [SerializeField] private UIButton setEvolvedImageButton;
    [SerializeField] private UILabel setEvolvedImageButtonLabel;
    [SerializeField] private UIButton setEvolvedImageButtonGray;
    [SerializeField] private ArrowButton arrowButton;
    [SerializeField] private GameObject cardInfoBase;
    [SerializeField] private GameObject noCardBase;

    /// <summary>
    /// Becomes true once the level-up modal has returned a result or the road screen has been
    /// opened; nothing in this class sets either flag back to false.
    /// </summary>
    public bool IsLevelUpOrRoad
    {
        get
        {
            return isLevelUp || isRoad;
        }
    }

    private GameKit.ControllerParameter controllerParameter;

    /// <summary>
    /// Position of the shown card in userCardIds; while it is null, the position is found by
    /// looking up the card id in the list.
    /// </summary>
    private int? userCardIndex;
    private Dictionary<string, Asset> assets;
    private UserCard userCard;
    private List<int> userCardIds;
    private Character character;
    private GrowthTotalPoint growthTotalPoint;
    /// <summary>
    /// Lazy asset codes from a full detail response, handed on to the zoom view; set to null for
    /// album-only cards.
    /// </summary>
    private List<string> lazyAssetCodes;

    private List<int> onlyAlbumCardIds;

    private bool isLevelUp = false;
    private bool isRoad = false;

    public override void onWillAppear(GameKit.ControllerParameter controllerParameter, System.Action<GameKit.IControllerTransitionStatus> completion)
    {
        this.controllerParameter = controllerParameter;

        var userCardId = controllerParameter.GetValue<int>(CardDetailController.ParameterKey.UserCardID);
        userCardIds = controllerParameter.GetValue<List<int>>(CardDetailController.ParameterKey.UserCardIDs);
        userCardIndex = controllerParameter.GetValue<int?>(CardDetailController.ParameterKey.UserCardIndex);
        onlyAlbumCardIds = controllerParameter.GetValue<List<int>>(CardDetailController.ParameterKey.OnlyAlbumCardIDs);

        // Completed is reported only after the response has been stored and the effect asset
        // switch has finished, so onAppear can rely on userCard and assets being set.
        CommunicateServerOnWillAppear(CreateRequest(userCardId), (_response) =>
        {
            SetResponse(userCardId, _response);

            GameKit.Service<PreloadAssetService>.SharedInstance.SwitchOnWillAppear(new List<string>() { PreloadAssetCodes.AnimationCharacterEffect },
                (_assets) =>
                {
                    completion(GameKit.ControllerTransitionStatus.Completed);
                }, completion);
        }, completion);
    }

    public override void onAppear()
    {
        UpdateView();
    }

    /// <summary>
    /// Both panels are hidden first so that exactly one ends up active: noCardBase for an
    /// album-only card, cardInfoBase otherwise.
    /// </summary>
    private void UpdateView()
    {
        GameKit.UIUtil.TrySetActive(noCardBase, false);
        GameKit.UIUtil.TrySetActive(cardInfoBase, false);

        if (onlyAlbumCardIds != null && onlyAlbumCardIds.Contains(userCard.CardId))
        {
            GameKit.UIUtil.TrySetActive(noCardBase, true);
        }
        else
        {
            GameKit.UIUtil.TrySetActive(cardInfoBase, true);
        }

        userCardViewModel.AssetDictionary = assets;
        userCardViewModel.UserCard = userCard;

        cardDetailTitle.UpdateView(userCard);

        SetAlbumOrPlayableState();
        SetEvolveState(userCard.Evolution, userCard.IsNotEvolvedImage);

        // The arrows only appear when a list of card ids was passed in; a null or empty list hides
        // them.
        if (ListUtil.IsNullOrEmpty(userCardIds))
        {
            GameKit.UIUtil.TrySetActive(arrowButton, false);
        }
        else
        {
            GameKit.UIUtil.TrySetActive(arrowButton, true);
            arrowButton.Initialize(OnClickPrevCard, OnClickNextCard);

            // Example: userCardIds [10, 20, 30], no stored index and shown card 20 gives index 1,
            // so UpdateByIndex(1, 3).
            var index = userCardIndex != null ? (int)userCardIndex : userCardIds.IndexOf(userCard.CardId);
            arrowButton.UpdateByIndex(index, userCardIds.Count);
        }

        // チュートリアル
        if(!TutorialConductor.IsPassedCheckPoint(TutorialConductor.CheckPointType.Road))
        {
            // Until the Road checkpoint is passed, the transition history is cleared, then the
            // tutorial runs in order: popup, mark CardDetail passed, tap guide on the road button.
            // Finally OnClickRoad is called as if the user had tapped it.
            ClearTransitionHistory();

            // チュートリアル通知
            TutorialConductor.ViewPopupAsObservable(this, TutorialPopupTaskHolder.TaskType.CardDetail)
                .SelectMany(_ => TutorialConductor.PassTutorialAsObservable(TutorialConductor.TutorialType.CardDetail))
                .SelectMany(_ => TutorialConductor.ViewTapGuideAsObservable(roadButton))
                .Subscribe(_ =>
                {
                    OnClickRoad();
                });
        }
    }

    private bool IsOnlyAlbumCard(int userCardId)
    {
        return onlyAlbumCardIds != null && onlyAlbumCardIds.Contains(userCardId);
    }

    /// <summary>
    /// The request type must match the cast in SetResponse; both decide with the same
    /// IsOnlyAlbumCard check on the same id.
    /// </summary>
    private ServerRequest CreateRequest(int userCardId)
    {
        if (IsOnlyAlbumCard(userCardId))
        {
            return new AlbumCardDetailRequest(userCardId);
        }
        else
        {
            // The detail and SD images load eagerly, while the normal variants are only requested
            // lazily.
            return new CardDetailRequest(userCardId)
            {
                LazyAssetCodeKeys = new List<string>(){ UserCard.AssetCodeKey.DetailNormal, UserCard.AssetCodeKey.SdNormal},
                EagerAssetCodeKeys = new List<string>(){ UserCard.AssetCodeKey.Detail, UserCard.AssetCodeKey.Sd}
            };
        }
    }

    private void SetResponse(int userCardId, ServerResponse _response)
    {
        if (IsOnlyAlbumCard(userCardId))
        {
            var response = _response as AlbumCardDetailResponse;

            // Album-only responses carry no character, growth points or lazy codes, so stale
            // values from a previously shown card are cleared.
            lazyAssetCodes = null;

            this.assets = response.AssetDictionary;
            this.userCard = response.UserCard;
            this.character = null;
            this.growthTotalPoint = null;
        }
        else
        {
            var response = _response as CardDetailResponse;

            lazyAssetCodes = response.LazyAssetCodes.ToList();

            this.assets = response.AssetDictionary;
            this.userCard = response.UserCard;
            this.character = response.Character;
            this.growthTotalPoint = response.GrowthTotalPoints;
        }

        // Writes the loaded id back into the parameter so it names the card now shown, including
        // after arrow navigation.
        controllerParameter[CardDetailController.ParameterKey.UserCardID] = userCardId;
    }

    /// <summary>
    /// Loads a card outside the screen transition; the optional completion runs only after
    /// SetResponse has replaced the fields.
    /// </summary>
    private void LoadUserCard(int userCardId, System.Action completion = null)
    {
        CommunicateServer(CreateRequest(userCardId), (_response) =>
        {
            SetResponse(userCardId, _response);

            if (completion != null)
            {
                completion();
            }
        });
    }

    /// <summary>
    /// Button states: retrievable and in the album shows retrieve; retrievable but not in the album
    /// shows the character room button; not retrievable shows only the gray retrieve button.
    /// </summary>
    private void SetAlbumOrPlayableState()
    {
        if (userCard.Retrievable)
        {
            GameKit.UIUtil.TrySetActive(retrieveButtonGray, false);

            if (userCard.InAlbum)
            {
                GameKit.UIUtil.TrySetActive(characterRoomButton, false);
                GameKit.UIUtil.TrySetActive(retrieveButton, true);
            }
            else
            {
                GameKit.UIUtil.TrySetActive(characterRoomButton, true);
                GameKit.UIUtil.TrySetActive(retrieveButton, false);
            }
        }
        else
        {
            GameKit.UIUtil.TrySetActive(characterRoomButton, false);
            GameKit.UIUtil.TrySetActive(retrieveButton, false);
            GameKit.UIUtil.TrySetActive(retrieveButtonGray, true);
        }
    }

    /// <summary>
    /// For an evolved card, the texture follows isNotEvolvedImage and the label offers the other
    /// image. An unevolved card gets the gray button and always the normal texture.
    /// </summary>
    private void SetEvolveState(bool evolved, bool isNotEvolvedImage)
    {
        if(evolved)
        {
            GameKit.UIUtil.TrySetActive(setEvolvedImageButton, true);
            GameKit.UIUtil.TrySetActive(setEvolvedImageButtonGray, false);

            if(isNotEvolvedImage)
            {
                cardDetailTexture.SetTextureFromAsset(assets, userCard.CardDetailNormalTextureAssetCode);
                setEvolvedImageButtonLabel.text = AppLocalization.Dictionary.CardDetailSetEvolvedImageButtonLabel;
            }
            else
            {
                cardDetailTexture.SetTextureFromAsset(assets, userCard.CardDetailEvolvedTextureAssetCode);
                setEvolvedImageButtonLabel.text = AppLocalization.Dictionary.CardDetailSetUnEvolvedImageButtonLabel;
            }
        }
        else
        {
            GameKit.UIUtil.TrySetActive(setEvolvedImageButton, false);
            GameKit.UIUtil.TrySetActive(setEvolvedImageButtonGray, true);
            cardDetailTexture.SetTextureFromAsset(assets, userCard.CardDetailNormalTextureAssetCode);
        }
    }
    
    /// <summary>
    /// The modal's callback replaces the card and assets and refreshes only the view model; the
    /// title and the texture are not redrawn here.
    /// </summary>
    public void OnClickLevelUp()
    {
        CardLevelUpView cardLevelUpView = PresentModalView<CardLevelUpView>(CardLevelUpView.Prefab, true, true);
        cardLevelUpView.Initialize(userCard, growthTotalPoint, assets, (_userCard, _assets) =>
        {
            userCard = _userCard;
            assets = _assets;
            userCardViewModel.UserCard = userCard;

            isLevelUp = true;
        });
    }

    /// <summary>
    /// The card is passed to RoadController, with a return action added by the base helper.
    /// </summary>
    public void OnClickRoad()
    {
        GameKit.ControllerParameter cp = CreateControllerParameterAddedReturnAction();
        cp.Add(RoadController.ParameterKey.UserCard, userCard);
        AppApplication.SwitchController<RoadController>(cp);

        isRoad = true;
    }

    public void OnClickCharacterDetail()
    {
        GameKit.ControllerParameter cp = CreateControllerParameterAddedReturnAction();
        cp.Add(CharacterDetailController.ParameterKey.CharacterId, userCard.CharacterId);
        AppApplication.SwitchController<CharacterDetailController>(cp);
    }

    /// <summary>
    /// The arrows are hidden while zoomed. On close they come back under the same non-empty-list
    /// rule as in UpdateView.
    /// </summary>
    public void OnClickZoomButton()
    {
        GameKit.UIUtil.TrySetActive(arrowButton, false);

        CardDetailZoomView cardDetailZoomView = PresentModalView<CardDetailZoomView>(CardDetailZoomView.Prefab);
        cardDetailZoomView.Initialize(userCard, assets, lazyAssetCodes);
        cardDetailZoomView.AddOnCloseDelegate(_layer =>
        {
            if(!ListUtil.IsNullOrEmpty(userCardIds))
            {
                GameKit.UIUtil.TrySetActive(arrowButton, true);
            }
        });
    }

    /// <summary>
    /// After confirmation, the retrieve request is sent, the same card is reloaded, and the view is
    /// redrawn before unused resources are unloaded.
    /// </summary>
    public void OnClickRetrieve()
    {
        ShowDialogView(AppLocalization.Dictionary.CardRetrieveConfirmMessage, null, () =>
        {
            var request = new CardRetrieveRequest(userCard.CardId);
            CommunicateServer(request, _response =>
            {
                LoadUserCard(userCard.CardId, () =>
                {
                    UpdateView();
                    Resources.UnloadUnusedAssets();
                });
            });
        }, null, true, true);
    }

    public void OnSwitchEvolutionImage()
    {
        // Asks the server to flip the current flag; the response's card and assets then replace
        // the local copies.
        var request = new UserCardSetIsNotEvolvedImageRequest(userCard.CardId, !userCard.IsNotEvolvedImage);
        CommunicateServer(request, _response =>
        {
            var response = _response as UserCardSetIsNotEvolvedImageResponse;

            userCard = response.UserCard;
            assets = response.AssetDictionary;

            SetEvolveState(userCard.Evolution, userCard.IsNotEvolvedImage);
            userCardViewModel.UserCard = userCard;

            // A non-empty AppMessage from the server is shown in a dialog after the image has
            // switched.
            if( !string.IsNullOrEmpty(response.AppMessage))
            {
                ShowDialogView(response.AppMessage);
            }
        });
    }

    /// <summary>
    /// Example: index 2 in a list of 3 gives 3, which is out of range, so LoadUserCardByIndex does
    /// nothing.
    /// </summary>
    public void OnClickNextCard()
    {
        var index = userCardIndex != null ? (int)userCardIndex + 1 : userCardIds.IndexOf(userCard.CardId) + 1;
        LoadUserCardByIndex(index);
    }

    public void OnClickPrevCard()
    {
        var index = userCardIndex != null ? (int)userCardIndex - 1 : userCardIds.IndexOf(userCard.CardId) - 1;
        LoadUserCardByIndex(index);
    }

    /// <summary>
    /// The index is stored in the parameter and the field only after a successful load. Later arrow
    /// clicks then use it directly instead of searching the list for the card id.
    /// </summary>
    private void LoadUserCardByIndex( int index )
    {
        if(ListUtil.IsIndexInside(userCardIds, index))
        {
            LoadUserCard(userCardIds[index], () =>
            {
                controllerParameter[CardDetailController.ParameterKey.UserCardIndex] = index;
                userCardIndex = (int)index;

                UpdateView();
                Resources.UnloadUnusedAssets();
            });
        }
    }
}
