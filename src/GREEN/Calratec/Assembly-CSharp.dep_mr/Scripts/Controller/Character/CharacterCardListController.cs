    /*
     * Shows one page of a character's cards as a fixed set of buttons, fetched from the server by
     * character id and page number. onWillAppear makes the first request and finishes the
     * transition when it returns. The arrow buttons then call CommunicateServer, which builds a
     * request for the neighbouring page through CreateRequest and replaces the stored response.
     * After each response, SetPageCardIds rebuilds the id lists that a card's detail screen
     * receives, and UpdateView redraws the pagination, the buttons and the card info mode.
     * Clicking a card opens CardDetailController with a back action that reopens this list at the
     * same page.
     */
    using System;
    using System.Collections.Generic;

    using GameKit;

    public class CharacterCardListController : AppPrefabController {
        [UnityEngine.SerializeField]
        private List<CharacterCardButton> characterCardButtons;

        [UnityEngine.SerializeField]
        private Header header;

        [UnityEngine.SerializeField]
        private PaginationViewModel paginationViewModel;

        [UnityEngine.SerializeField]
        private ArrowButton arrowButton;

        /// <summary>
        /// Read from the parameter keyed by CharacterDetailController.ParameterKey.CharacterId and
        /// reused for every page request and for the back action.
        /// </summary>
        private int characterId;

        private CharacterCardListResponse cardListResponse;

        private Dictionary<string, Asset> assets;

        /// <summary>
        /// Rebuilt by SetPageCardIds from the current response and handed to CardDetailController.
        /// userCardIds holds every album card id of the page, and onlyAlbumCardIds holds the subset
        /// the user neither owns nor preserves.
        /// </summary>
        private List<int> userCardIds;
        private List<int> onlyAlbumCardIds;

        [UnityEngine.SerializeField]
        private CardInfoDisplayTypeSwitcher cardInfoDisplayTypeSwitcher;

        /// <summary>
        /// The modes the switcher offers; onWillAppear starts it at None.
        /// </summary>
        private static List<CardInfoDisplayTypeSwitcher.CardInfoDisplayType> cardInfoDisplayTypes = 
            new List<CardInfoDisplayTypeSwitcher.CardInfoDisplayType>() {
                CardInfoDisplayTypeSwitcher.CardInfoDisplayType.None,
                CardInfoDisplayTypeSwitcher.CardInfoDisplayType.Status
            };

        private enum PagingDirectionType {
            Stay,
            Previous,
            Next
        }


        private class ParameterKey {
            public static readonly string Page = "Page";
        }

        public static string PrefabDirPath {
            get {
                return "Prefabs/Character";
            }
        }
        public static string PrefabName {
            get {
                return "CharacterCardListController";
            }
        }

        protected override string BGMAssetCode {
            get {
                return PreloadAssetCodes.BGMMain;
            }
        }

        public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion) {
            var displayType = CardInfoDisplayTypeSwitcher.CardInfoDisplayType.None;

            // The switcher's callback applies a newly chosen mode to every card button at once.
            cardInfoDisplayTypeSwitcher.Initialize((type) => {
                SetCardInfoDisplayType(type);
            }, cardInfoDisplayTypes, displayType);

            characterId = controllerParameter.GetValue<int>(CharacterDetailController.ParameterKey.CharacterId);
            var page = controllerParameter.GetValue<int>(ParameterKey.Page);
            var request = new CharacterCardListRequest(characterId);
            // A page of zero or less, such as 0, becomes page 1; the back action from a card
            // passes back the page it was opened from.
            request.Page = page > 0 ? page : 1;
            CommunicateServerOnWillAppear(request, (_response) => {
                cardListResponse = (CharacterCardListResponse)_response;
                assets = _response.AssetDictionary;
                SetPageCardIds();
                completion(ControllerTransitionStatus.Completed);
            }, completion);
        }

        public override void onAppear() {
            arrowButton.Initialize(OnClickPrevious, OnClickNext);

            header.SetParentTitle(GameKit.SingletonInstance<CharacterNameCatalog>.SharedInstance.GetName(characterId));

            UpdateView();
        }

        private Dictionary<Card, UserAlbumCard> CreateAlbumCardMap(List<Card> cards, List<UserAlbumCard> userAlbumCards) {
            var albumCardMap = new Dictionary<Card, UserAlbumCard>();
            cards.ForEach((_card) => {
                var userAlbumCard = userAlbumCards.Find((_userAlbumCard) => {
                    return _userAlbumCard.CardId == _card.ID;
                });
                albumCardMap.Add(_card, userAlbumCard);
            });
            return albumCardMap;
        }

        private Dictionary<Card, UserPreservedCard> CreatePreservedCardMap(List<Card> cards, List<UserPreservedCard> userPreservedCards) {
            var preservedCardMap = new Dictionary<Card, UserPreservedCard>();
            cards.ForEach((_card) => {
                var userPreservedCard = userPreservedCards.Find((_userPreservedCard) => {
                    return _userPreservedCard.CardId == _card.ID;
                });
                preservedCardMap.Add(_card, userPreservedCard);
            });
            return preservedCardMap;
        }

        private CharacterCardListRequest CreateRequest(PagingDirectionType pagingDirection) {
            var request = new CharacterCardListRequest(characterId);
            // Requests for later pages ask for the Detail card asset type.
            request.CardAssetTypes = new List<string>(){UserCard.AssetCodeKey.Detail};
            var pagination = cardListResponse.Pagination;
            // The page is derived from the current response's pagination and clamped to
            // 1..TotalPages. With page 3 of 5, Previous gives 2 and Next gives 4; on page 1
            // Previous stays at 1, and on page 5 Next stays at 5.
            var page = 1;
            switch (pagingDirection) {
                case PagingDirectionType.Stay:
                    page = pagination.CurrentPage;
                    break;
                case PagingDirectionType.Previous:
                    page = pagination.CurrentPage - 1;
                    if (page < 1) {
                        page = 1;
                    }
                    break;
                case PagingDirectionType.Next:
                    page = pagination.CurrentPage + 1;
                    if (page > pagination.TotalPages) {
                        page = pagination.TotalPages;
                    }
                    break;
            }
            request.Page = page;
            return request;
        }

        private void CommunicateServer(PagingDirectionType pagingDirection) {
            var request = CreateRequest(pagingDirection);
            // Nothing changes until the response arrives; on success the stored response, the
            // assets and the id lists are replaced together and the view is redrawn from them.
            CommunicateServer(request, (_response) => {
                cardListResponse = (CharacterCardListResponse)_response;
                assets = _response.AssetDictionary;
                SetPageCardIds();
                UpdateView();
            });
        }

        private void SetPageCardIds() {
            userCardIds = new List<int>();
            onlyAlbumCardIds = new List<int>();

            // Album cards are iterated in response order, so both id lists follow that order. For
            // example, album cards 10 and 11 with only 10 owned give userCardIds [10, 11] and
            // onlyAlbumCardIds [11].
            foreach (var userAlbumCard in cardListResponse.UserAlbumCards) {
                var userCard = cardListResponse.UserCards.Find(_userCard => _userCard.CardId == userAlbumCard.CardId);
                var userPreservedCard = cardListResponse.UserPreservedCards.Find(_userCard => _userCard.CardId == userAlbumCard.CardId);
                var hasCard = userCard != null;
                var hasPreservedCard = userPreservedCard != null;
                // A card counts as held if it appears among either the user cards or the preserved
                // cards.
                if (!hasCard && !hasPreservedCard) {
                    onlyAlbumCardIds.Add(userAlbumCard.CardId);
                }
                userCardIds.Add(userAlbumCard.CardId);
            }
        }

        private void UpdateView() {
            arrowButton.UpdateByPagination(cardListResponse.Pagination);
            paginationViewModel.BindEntityToView(cardListResponse.Pagination);
            SetEntityToViewModels();
            // After the buttons are rebound, the switcher's current mode is applied again so the
            // new page shows the same info mode as before.
            SetCardInfoDisplayType(cardInfoDisplayTypeSwitcher.CurrentCardInfoDisplayType);
        }

        private void SetCardInfoDisplayType(CardInfoDisplayTypeSwitcher.CardInfoDisplayType type) {
            foreach (var button in characterCardButtons) {
                button.SetCardInfoDisplayType(type);
            }
        }

        private void SetEntityToViewModels() {
            var i = 0;
            var cards = cardListResponse.Cards;
            var albumCardMap = cardListResponse.UserAlbumCardMap;
            var preservedCardMap = cardListResponse.UserPreservedCardMap;
            var userCardMap = cardListResponse.UserCardMap;
            // Buttons are filled in order from the page's cards; with eight buttons and five
            // cards, the last three are hidden.
            foreach (var cardButton in characterCardButtons) {
                if (cards.Count > i) {
                    cardButton.gameObject.SetActive(true);
                    var card = cards[i];
                    // The dictionary indexers require every card of the page to be a key in all
                    // three maps, although the values may be null, as the click handler checks.
                    var userAlbumCard = albumCardMap[card];
                    var userPreservedCard = preservedCardMap[card];
                    var userCard = userCardMap[card];
                    cardButton.Initialize(
                        card,
                        userAlbumCard,
                        userPreservedCard,
                        userCard,
                        assets,
                        (_card) => {
                            var preservedCard = preservedCardMap[_card];
                            var nowUserCard = userCardMap[_card];
                            var parameter = new ControllerParameter();
                            // The back action reopens this controller with the same character and
                            // the current page, which is read from cardListResponse when the
                            // action runs.
                            parameter.BackKeyAction = new Action(() => {
                                var p = new ControllerParameter();
                                p.Add(CharacterDetailController.ParameterKey.CharacterId, characterId);
                                p.Add(ParameterKey.Page, cardListResponse.Pagination.CurrentPage);
                                AppApplication.SwitchController(GetType().Name, p, true);
                            });
                            // The id passed to the detail screen comes from the preserved card
                            // first, then the owned card, and falls back to the card's own ID when
                            // the user has neither.
                            if (preservedCard != null) {
                                parameter.Add(CardDetailController.ParameterKey.UserCardID, preservedCard.CardId);
                            } else if (nowUserCard != null) {
                                parameter.Add(CardDetailController.ParameterKey.UserCardID, nowUserCard.CardId);
                            } else {
                                parameter.Add(CardDetailController.ParameterKey.UserCardID, _card.ID);
                            }
                            // Both id lists cover the whole current page, not only the clicked
                            // card.
                            parameter.Add(CardDetailController.ParameterKey.UserCardIDs, userCardIds);
                            parameter.Add(CardDetailController.ParameterKey.OnlyAlbumCardIDs, onlyAlbumCardIds);
                            AppApplication.SwitchController<CardDetailController>(parameter);
                        }
                    );
                } else {
                    cardButton.gameObject.SetActive(false);
                }
                i++;
            }
        }

        public void OnClickPrevious() {
            CommunicateServer(PagingDirectionType.Previous);
        }

        public void OnClickNext() {
            CommunicateServer(PagingDirectionType.Next);
        }
    }
