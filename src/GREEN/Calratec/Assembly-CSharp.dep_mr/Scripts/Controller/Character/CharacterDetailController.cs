    /*
     * Shows one character's detail screen. onWillAppear fetches a CharacterDetailResponse and then
     * loads the Live2D character, and onAppear binds the character, background, love and badge
     * views from that response. From here the user can open related screens, each receiving the
     * character id and a return action. The user can also set or clear this character as the room
     * character, or step through neighbouring characters in the key order of CharacterMapForList.
     * Every handler reads characterDetailResponse, so none of them works before onWillAppear has
     * stored it, and changing character reopens this same controller with a new id.
     */
    using System;
    using System.Linq;
    using System.Collections.Generic;

    using UnityEngine;
    using GameKit;

    public class CharacterDetailController : AppPrefabController {
        [SerializeField]
        private CharacterViewModel characterViewModel;

        [SerializeField]
        private UserCharacterLoveViewModel characterLoveViewModel;

        [SerializeField]
        private Live2DCharacterHelper characterHelper;

        [SerializeField]
        private BackgroundViewModel backgroundViewModel;

        [SerializeField]
        private NavigationButton setMyRoomButton;

        [SerializeField]
        private UISprite isMyRoomCharacter;

        [SerializeField]
        private ArrowButton arrowButton;

        /// <summary>
        /// Set by the server response in onWillAppear; every view binding and navigation handler
        /// reads it.
        /// </summary>
        private CharacterDetailResponse characterDetailResponse;

        [SerializeField]
        private List<BadgeItem> badges = new List<BadgeItem>();

        /// <summary>
        /// One entry per notice type configured in the inspector; isNumber decides whether the
        /// notice count is written on the icon.
        /// </summary>
        [Serializable]
        private class BadgeItem {
            public UserCharacterNotice.Type type;
            public IconBadge icon;
            public bool isNumber;
        }

        public class ParameterKey {
            public static readonly string CharacterId = "CharacterId";
        }

        public static string PrefabDirPath {
            get {
                return "Prefabs/Character";
            }
        }
        public static string PrefabName {
            get {
                return "CharacterDetailController";
            }
        }

        protected override string BGMAssetCode {
            get {
                return PreloadAssetCodes.BGMMain;
            }
        }

        
        public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion) {
            var characterId = controllerParameter.GetValue<int>(ParameterKey.CharacterId);

            // The request must finish first because the Live2D setup needs the costume, voices and
            // assets from the response, and the transition completes only when the character
            // helper reports that loading is done.
            var actionChain = ActionChainManager.Create(gameObject);
            actionChain.Add((_completion) => {
                var request = new CharacterDetailRequest(characterId);
                CommunicateServerOnWillAppear(request, (_response) => {
                    characterDetailResponse = _response as CharacterDetailResponse;
                    _completion();
                }, completion);
            });
            actionChain.Add(() => {
                var costume = characterDetailResponse.Costume;
                var mainMotionAsset = Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Live2DMainmotions);
                characterHelper.Initialize(
                    characterDetailResponse.Character,
                    costume,
                    characterDetailResponse.Voices,
                    characterDetailResponse.AssetDictionary,
                    mainMotionAsset,
                    () => {
                        completion(ControllerTransitionStatus.Completed);
                    }
                );
            });
            actionChain.Execute();
        }

        public override void onAppear() {
            characterHelper.ShowCharacters();
            characterViewModel.BindEntityToView(characterDetailResponse.AssetDictionary, characterDetailResponse.Character);
            backgroundViewModel.BindEntityToView(characterDetailResponse.AssetDictionary, characterDetailResponse.Background, characterDetailResponse.BackgroundTimeType);
            characterLoveViewModel.BindEntityToView(characterDetailResponse.UserCharacterLove);
            UpdateSetRoomButton();
            UpdateBadge();

            // Without a neighbour list (null or empty) the arrows are hidden; otherwise they
            // receive the current character's position and the list size.
            if (DictionaryUtil.IsNullOrEmpty(characterDetailResponse.CharacterMapForList)) {
                UIUtil.TrySetActive(arrowButton, false);
            } else {
                UIUtil.TrySetActive(arrowButton, true);
                arrowButton.Initialize(OnClickPrevCharacter, OnClickNextCharacter);
                arrowButton.UpdateByIndex(CharacterIndexOfCharacterIds(), characterDetailResponse.CharacterMapForList.Count);
            }
        }

        public override void PlayBGM() {
            // A character-specific BGM is used only when the response has one with a non-empty
            // asset code; otherwise the base controller's choice plays.
            if (characterDetailResponse.Bgm != null && !string.IsNullOrEmpty(characterDetailResponse.Bgm.BgmAssetCode)) {
                CommonAudioPlayer.PlayBGM(characterDetailResponse.Bgm.BgmAssetCode);
            } else {
                base.PlayBGM();
            }
        }

        private void UpdateSetRoomButton() {
            var isCurrentCharacter = false;
            // The room character id is read from the UserService user, not from the response, so
            // after SetMyRoom the button reflects the change only once that user value has been
            // updated.
            if (Service<UserService>.SharedInstance.User.RoomCharacterId == characterDetailResponse.Character.Id) {
                isCurrentCharacter = true;
            }
            if (isCurrentCharacter) {
                UIUtil.TrySetActive(isMyRoomCharacter, true);
                setMyRoomButton.ChangeText(AppLocalization.Dictionary.CharacterDetailCurrentMyRoomButtonLabel);
                // OnSelected is assigned rather than added to, so each call replaces the previous
                // handler and the button switches between set and unset.
                setMyRoomButton.OnSelected = () => OnClickUnsetMyRoom();
            } else {
                UIUtil.TrySetActive(isMyRoomCharacter, false);
                setMyRoomButton.ChangeText(AppLocalization.Dictionary.CharacterDetailSetMyRoomButtonLabel);
                setMyRoomButton.OnSelected = () => OnClickSetMyRoom();
            }
        }

        private void UpdateBadge() {
            foreach (var badge in badges)
            {
                // An icon becomes active when the notice map contains its type with a count above
                // zero, and isNumber decides whether that count is shown as text.
                if (characterDetailResponse.CharacterNotice != null && characterDetailResponse.CharacterNotice.NoticeMap.ContainsKey(badge.type)) {
                    var num = characterDetailResponse.CharacterNotice.NoticeMap[badge.type];
                    if (num > 0) {
                        if (badge.isNumber) {
                            badge.icon.Text = num.ToString();
                        }
                        badge.icon.gameObject.SetActive(true);
                    }
                }
            }
        }

        public void OnClickUnit() {
            var parameter = CreateControllerParameterAddedReturnAction();
            parameter.Add(UnitOfficialDetailController.ParameterKey.UnitId, characterViewModel.Entity.UnitId);
            AppApplication.SwitchController<UnitOfficialDetailController>(parameter);
        }

        public void OnClickCard() {
            SwitchController<CharacterCardListController>();
        }

        public void OnClickProfile() {
            var parameter = CreateControllerParameterAddedReturnAction();
            parameter.Add(CharacterProfileController.ParameterKey.CharacterId, characterDetailResponse.Character.Id);
            AppApplication.SwitchController<CharacterProfileController>(parameter);
        }

        public void OnClickStory() {
            SwitchController<CharacterStoryListController>();
        }


        public void OnClickMotion() {
            SwitchController<CharacterMiniCostumeListController>();
        }

        public void OnClickCharacterLove() {
            // With no love bonuses, a message dialog is shown instead of the love screen.
            if (characterDetailResponse.LoveBonuses.Count > 0) {
                SwitchController<CharacterLoveController>();
            } else {
                ShowDialogView(AppLocalization.Dictionary.CharacterLoveNotImplementMessage);
            }
        }

        public void OnClickVoice() {
            SwitchController<CharacterVoiceListController>();
        }

        public void OnClickRoom() {
            SwitchController<CharacterRoomController>();
        }

        public void OnClickSetMyRoom() {
            SetMyRoom(characterDetailResponse.Character.Id);
        }

        public void OnClickUnsetMyRoom() {
            // Passing 0 as the character id clears the room character.
            SetMyRoom(0);
        }

        public void SetMyRoom(int characterId) {
            var request = new CharacterRoomUpdateMyRoomRequest(characterId);
            CommunicateServer(request, (_response) => {
                // After a successful update, the character's my-page voice plays only when setting
                // (characterId not 0) and only if a voice with that asset code exists among the
                // response's voices.
                var voiceAssetCodeSelectedRoomCharacter = characterDetailResponse.Character.VoiceAssetCodeSelectedMypage;
                if (!string.IsNullOrEmpty(voiceAssetCodeSelectedRoomCharacter)) {
                    var voice = characterDetailResponse.Voices.Find((_voice) => {
                        return _voice.AssetCode == voiceAssetCodeSelectedRoomCharacter;
                    });
                    if (voice != null && characterId != 0) {
                        characterHelper.PlayVoice(voice);
                    }
                }
                UpdateSetRoomButton();
                // Any message the server returns is shown in a dialog after the button is
                // refreshed.
                if (_response.AppMessage != null) {
                    ShowDialogView(_response.AppMessage);
                }
            });
        }

        /// <summary>
        /// Shared by the sub-screen handlers: passes the current character id under this
        /// controller's CharacterId key together with a return action.
        /// </summary>
        private void SwitchController<T>() where T : IController {
            var parameter = CreateControllerParameterAddedReturnAction();
            parameter.Add(ParameterKey.CharacterId, characterDetailResponse.Character.Id);
            AppApplication.SwitchController<T>(parameter);
        }

        public void OnClickNextCharacter() {
            // CharacterIndexOfCharacterIds returns -1 when the current character is not among the
            // keys, in which case Next asks for index 0 and Previous asks for -2.
            var nextIndex = CharacterIndexOfCharacterIds() + 1;
            LoadCharacterByIndex(nextIndex);
        }

        public void OnClickPrevCharacter() {
            var prevIndex = CharacterIndexOfCharacterIds() - 1;
            LoadCharacterByIndex(prevIndex);
        }

        private int CharacterIndexOfCharacterIds() {
            // The position comes from the key order of CharacterMapForList, so previous and next
            // follow that dictionary's enumeration order.
            var characterIds = new List<int>(characterDetailResponse.CharacterMapForList.Keys);
            return characterIds.IndexOf(characterDetailResponse.Character.Id);
        }

        private void LoadCharacterByIndex(int index) {
            // An index that DictionaryUtil.IsIndexInside rejects ends the call without switching.
            if (!DictionaryUtil.IsIndexInside(characterDetailResponse.CharacterMapForList, index)) return;

            // A fresh parameter holding only the new id is used, so no return action is carried
            // over when stepping between characters.
            var parameter = new ControllerParameter();
            var characterId = DictionaryUtil.FindKeyByIndex(characterDetailResponse.CharacterMapForList, index);
            parameter.Add(ParameterKey.CharacterId, characterId);
            AppApplication.SwitchController<CharacterDetailController>(parameter);
        }
    }
