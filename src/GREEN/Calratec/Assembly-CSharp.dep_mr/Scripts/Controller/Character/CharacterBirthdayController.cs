    /*
     * Plays a character birthday login bonus sequence. The caller passes a MyPageResponse and a
     * CharacterBirthday through the controller parameters, and onWillAppear stores them and
     * finishes the transition only after the Live2D character has loaded. onAppear binds the
     * views, starts a confetti effect and runs a two-step action chain: a title animation over a
     * gray overlay, then a stamp animation, after which the touch layer is enabled. A tap opens a
     * dialog for the first bonus, and closing it invokes OnFinishReceivedAnimation so the caller
     * can continue.
     */
    using System;
    using UnityEngine;
    using GameKit;

    public class CharacterBirthdayLoginBonusController : AppPrefabController {
        public class ParameterKey {
            public static readonly string MyPageResponse = typeof(MyPageResponse).Name;
            public static readonly string CharacterBirthday = "character_birthday";
        }

        private class AnimationAssetCode {
            public static readonly string BirthdayBonus = "animation_character_birthday_bonus";
        }

        private class PartsRootName {
            public static readonly string HappybirthdayStamp = "happybirthday_stamp";
            public static readonly string HappybirthdayTitle = "happybirthday_title";
        }

        private class CallbackKey {
        }

        [SerializeField]
        private CharacterBirthdayViewModel viewModel;

        [SerializeField]
        private ContentViewModel contentViewModel;

        [SerializeField]
        private Live2DCharacterHelper characterHelper;

        [SerializeField]
        private GKUILayer screenEffectLayer;
        
        [SerializeField]
        private ScreenEffectView screenEffectViewPrefab;

        [SerializeField]
        private GameObject grayViewPrefab;

        [SerializeField]
        private GKUILayer backgroundLayer;

        [SerializeField]
        private GKUILayer uiLayer;

        [SerializeField]
        private GKUILayer touchLayer;

        private MyPageResponse response;

        private CharacterBirthday characterBirthday;

        public static string PrefabDirPath {
            get {
                return "Prefabs/Character";
            }
        }
        public static string PrefabName {
            get {
                return "CharacterBirthdayLoginBonusController";
            }
        }

        /// <summary>
        /// Set by the caller and invoked when the received-content dialog closes; skipped when
        /// null.
        /// </summary>
        public Action OnFinishReceivedAnimation { get; set; }

        public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion) {
            // response and characterBirthday are stored here and read by every later step, so
            // onAppear and OnTouchListener depend on onWillAppear having run first.
            response = controllerParameter.GetValue<MyPageResponse>(ParameterKey.MyPageResponse);
            characterBirthday = controllerParameter.GetValue<CharacterBirthday>(ParameterKey.CharacterBirthday);

            // The UI and touch layers stay hidden until the animations turn them on, so the bonus
            // content cannot be seen or tapped before the title animation ends.
            UIUtil.TrySetActive(uiLayer, false);
            UIUtil.TrySetActive(touchLayer, false);

            var backgroundListener = ComponentUtil.GetComponent<TouchEventListener>(backgroundLayer.gameObject);
            backgroundListener.onClick += delegate {};

            var mainMotionAsset = Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Live2DMainmotions);
            // The transition completion is called from the helper's callback, so the transition
            // stays pending until the character, costume and voices are initialized.
            characterHelper.Initialize(
                characterBirthday.Character, 
                characterBirthday.Costume,
                characterBirthday.Voices,
                response.AssetDictionary, 
                mainMotionAsset,
                () => {
                    completion(ControllerTransitionStatus.Completed);
                }
            );
        }

        public override void onAppear() {
            UpdateView();

            var screenEffect = GameObjectUtil.CreateGameObject(screenEffectViewPrefab.gameObject, gameObject).GetComponent<ScreenEffectView>();
            screenEffect.SetEffect(
                ScreenEffectView.ScreenEffectKey.Story.Confetti,
                screenEffectLayer.LayerDepth,
                screenEffectLayer.LayerDepth,
                false
            );

            // Declared outside the chain steps because the first step creates the motion view and
            // the second step reuses it for the stamp animation.
            SsMotionView ssMotionView = null;
            var animationAsset = new SsAnimationAsset();
            animationAsset.Initialize(
                response.AssetDictionary.Asset(AnimationAssetCode.BirthdayBonus)
            );

            var actionChain = ActionChainManager.Create(gameObject);
            actionChain.Add((_completion) => {
                // The overlay and the motion view are added one and two above the UI layer's
                // depth, which puts the motion view above the gray overlay.
                var grayView = AddView<PlainView>(grayViewPrefab, uiLayer.LayerDepth + 1);
                ssMotionView = AddView<SsMotionView>(SsMotionView.Prefab, uiLayer.LayerDepth + 2);
                // When the title animation ends, the overlay is closed, the UI layer and the
                // character appear, the first voice of the birthday plays, and the chain moves on
                // to the stamp.
                ssMotionView.PlayOnce(animationAsset.GetRootPrefab(PartsRootName.HappybirthdayTitle), Vector3.zero, true,
                    (_go) => {
                        grayView.Close();
                        UIUtil.TrySetActive(uiLayer, true);
                        characterHelper.Show();
                        characterHelper.PlayVoice(characterBirthday.Voices[0]);
                        _completion();
                    }
                );
            });
            actionChain.Add((_completion) => {
                // The stamp is placed at the local position of the content view, and the tap
                // handler is attached and the touch layer shown only after the stamp finishes.
                ssMotionView.PlayOnce(animationAsset.GetRootPrefab(PartsRootName.HappybirthdayStamp), contentViewModel.transform.localPosition, false, (_go) => {
                    var touchListener = ComponentUtil.GetComponent<TouchEventListener>(touchLayer.gameObject);
                    touchListener.onClick += OnTouchListener;
                    UIUtil.TrySetActive(touchLayer, true);
                });
            });
            actionChain.Execute();
        }

        private void UpdateView() {
            viewModel.BindEntityToView(response.AssetDictionary, characterBirthday);
            UIUtil.TrySetTexture(backgroundTexture, response.AssetDictionary, characterBirthday.BonusBackgroundTextureAssetCode);

            // With no bonuses the content view is left unbound.
            if (characterBirthday.Bonuses.Count > 0) {
                var content = characterBirthday.Bonuses[0];
                contentViewModel.BindEntityToView(response.AssetDictionary, content);
            }
        }

        public void OnTouchListener(GameObject go, Vector2 pos) {
            var content = characterBirthday.Bonuses[0];
            var title = AppLocalization.Dictionary.LoginBonusDialogTitleFormat;
            var message = string.Empty;
            // Voice content gets the voice-list message and every other type gets the present-box
            // message; a non-empty AppMessage from the response replaces either one.
            if (content.ContentType == Content.Type.Voice) {
                message = AppLocalization.Dictionary.LoginBonusSendToVoiceListMessage;
            } else {
                message = AppLocalization.Dictionary.SendPresentBoxMessage;
            }
            if (!string.IsNullOrEmpty(response.AppMessage)) {
                message = response.AppMessage;
            }
            // Only the first bonus is shown in the dialog.
            var dialog = PresentModalView<ContentReceivedDialogView>(ContentReceivedDialogView.Prefab, true, true);
            dialog.Initialize(response.AssetDictionary, content,
                title,
                message
            );
            dialog.AddOnCloseDelegate((_layer) => {
                if (OnFinishReceivedAnimation != null) {
                    OnFinishReceivedAnimation();
                }
            });
        }
    }
