/*
 * Runs the birthday cake room. onWillAppear fetches the room data, keeps the user birthday state,
 * makable-cake map and asset dictionary in fields, and creates the white transition animator, the
 * front and back animation views and two mini-character views. It then readies the birthday
 * character's SD asset, then the celebrating characters', before completing. onAppear places the
 * characters, starts their motions and binds the view. Making a cake runs OnClickMakeCake, then
 * its modal, then SendCake, then PlaySendCake. PlaySendCake replaces the stored state with the
 * make-cake response and runs a chain of covers, two stories and result modals, then rebuilds the
 * room from the new state before uncovering it.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class CharacterBirthdayCakeRoomController : AppPrefabController
{
    public class ParameterKey
    {
        public static readonly string CharacterBirthdayId = "CharacterBirthdayId";
    }

    public static string PrefabDirPath { get { return "Prefabs/Character"; } }
    public static string PrefabName { get { return "CharacterBirthdayCakeRoomController"; } }

    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

    [SerializeField] CharacterBirthdayViewModel viewModel;
    [SerializeField] GKUILayer backAnimationLayer;
    [SerializeField] GKUILayer frontAnimationLayer;
    [SerializeField] GKUILayer characterTapLayer;
    [SerializeField] GKUILayer screenEffectLayer;
    [SerializeField] ScreenEffectView screenEffectViewPrefab;
    [SerializeField] GKUILayer miniCharacterLayer;
    [SerializeField] Transform birthdayCharacterPosition;
    [SerializeField] List<Transform> celebratedCharacterPositions;
    [SerializeField] List<CharacterBirthdayCakeViewModel> cakeViewModels;

    CharacterBirthdayCakeRoomResponse response;
    /// <summary>
    /// These three fields start from the room response and are overwritten or merged by
    /// PlaySendCake, so later redraws use the state after the latest cake.
    /// </summary>
    UserCharacterBirthday userCharacterBirthday;
    IntBoolMapEntity cakeIdIsMakableMap;
    Dictionary<string, Asset> assetDictionary;

    SsMotionView backAnimationView;
    SsMotionView frontAnimationView;
    SsAnimationAsset animationAsset;
    MiniCharacterView birthdayCharacterView;
    MiniCharacterView celebratingCharacterView;
    /// <summary>
    /// Every mini character, birthday and celebrating alike, is drawn at 70% size on x and y.
    /// </summary>
    Vector3 characterScale = new Vector3(0.7f, 0.7f, 1f);
    /// <summary>
    /// Only the celebrations that got a position are kept here, so PlayCharactersMotion animates
    /// just those.
    /// </summary>
    List<CharacterBirthdayCelebration> shownCharacterBirthdayCelebrations;
    WhiteTransitionAnimator transitionAnimator;

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        var characterBirthdayId = controllerParameter.GetValue<int>(ParameterKey.CharacterBirthdayId);
        var request = new CharacterBirthdayCakeRoomRequest(characterBirthdayId);
        CommunicateServerOnWillAppear(request, (_response) =>
        {
            response = _response as CharacterBirthdayCakeRoomResponse;
            userCharacterBirthday = response.UserCharacterBirthday;
            cakeIdIsMakableMap = response.CakeIdIsMakableMap;
            assetDictionary = response.AssetDictionary;

            // Drawn at modal layer L5, so the cover sits above the room's modal views during the
            // cake sequence.
            transitionAnimator = gameObject.AddComponent<WhiteTransitionAnimator>();
            transitionAnimator.Initialize(LayerDefine.LayerDepth.ModalLayerL5);

            InitializeFrontAndBackAnimationView(); // 他 View に先に描画されないよう ready より先に実施

            // One view holds the birthday character; the second is shared by all celebrating
            // characters.
            birthdayCharacterView = AddView<MiniCharacterView>(MiniCharacterView.Prefab, (LayerDefine.LayerDepth)miniCharacterLayer.LayerDepth);
            celebratingCharacterView = AddView<MiniCharacterView>(MiniCharacterView.Prefab, (LayerDefine.LayerDepth)miniCharacterLayer.LayerDepth);

            animationAsset = new SsAnimationAsset();
            animationAsset.Initialize(response.AssetDictionary.Asset(response.UserCharacterBirthday.AnimationAssetCode));

            var sdAssetDictionary = new Dictionary<string, Asset>();
            sdAssetDictionary.Add(response.CharacterBirthday.SdAssetCode, assetDictionary.Asset(response.CharacterBirthday.SdAssetCode));
            // Readying is nested so that the birthday character's assets load first, then the
            // celebrating characters'; only then does the screen complete.
            birthdayCharacterView.SsMotionManager.Ready(sdAssetDictionary, () =>
            {
                ReadyCelebratingCharacters(response.PickupCharacterBirthdayCelebrations, () =>
                {
                    completion(ControllerTransitionStatus.Completed);
                });
            });
        }, completion);
    }

    public override void onAppear()
    {
        UIUtil.TrySetTexture(backgroundTexture, response.AssetDictionary, response.BackgroundAssetCode);

        var screenEffectView = GameObjectUtil.CreateGameObject(screenEffectViewPrefab.gameObject, gameObject).GetComponent<ScreenEffectView>();
        screenEffectView.SetEffect(ScreenEffectView.ScreenEffectKey.Story.Confetti,
                                   screenEffectLayer.LayerDepth,
                                   screenEffectLayer.LayerDepth);

        birthdayCharacterView.SsMotionManager.Show(response.CharacterBirthday.SdAssetCode, birthdayCharacterPosition.localPosition, characterScale);
        ShowCelebratingCharacters(response.PickupCharacterBirthdayCelebrations);

        PlayCharactersMotion();

        // キャラクターをタップしたら誕生日キャラクターのモーションを再生する
        var listener = ComponentUtil.GetComponent<TouchEventListener>(characterTapLayer.gameObject);
        listener.onClick += (_go, _pos) =>
        {
            PlayBirthdayCharacterMotion();
        };

        UpdateView();
    }

    public override void PlayBGM()
    {
        if (string.IsNullOrEmpty(response.BgmAssetCode))
        {
            base.PlayBGM();
        }
        else
        {
            CommonAudioPlayer.PlayBGM(response.BgmAssetCode);
        }
    }

    void UpdateView()
    {
        // Without both animation views nothing is bound, including the cake slots and the view
        // model.
        if (backAnimationView == null || frontAnimationView == null)
        {
            return;
        }

        // Animation names come from userCharacterBirthday, so after a cake the loops reflect the
        // updated state.
        var backAnimationPrefab = animationAsset.GetRootPrefab(userCharacterBirthday.BackAnimationName);
        backAnimationView.PlayLoop(backAnimationPrefab, Vector3.zero);

        var frontAnimationPrefab = animationAsset.GetRootPrefab(userCharacterBirthday.FrontAnimationName);
        frontAnimationView.PlayLoop(frontAnimationPrefab, Vector3.zero);

        var viewModelIndex = 0;
        // Made cakes fill slots in order; surplus products are dropped and unused slots keep
        // whatever they held. Example: 3 slots and 5 made cakes bind only the first 3.
        foreach (var productId in userCharacterBirthday.MadeProductIds)
        {
            if (!ListUtil.IsIndexInside(cakeViewModels, viewModelIndex))
            {
                break;
            }

            var birthdayCake = response.CharacterBirthdayCakeMap[productId];
            cakeViewModels[viewModelIndex].BindEntityToView(assetDictionary, birthdayCake);
            ++viewModelIndex;
        }

        viewModel.BindEntityToView(assetDictionary, response.CharacterBirthday);
    }

    void ReadyCelebratingCharacters(List<CharacterBirthdayCelebration> characterBirthdayCelebrations, Action completion)
    {
        var sdAssetDictionary = new Dictionary<string, Asset>();
        foreach (var characterBirthdayCelebration in characterBirthdayCelebrations)
        {
            // SdAssetCodes must be distinct, because Dictionary.Add throws ArgumentException on a
            // repeated key.
            sdAssetDictionary.Add(characterBirthdayCelebration.SdAssetCode, assetDictionary.Asset(characterBirthdayCelebration.SdAssetCode));
        }
        celebratingCharacterView.SsMotionManager.Ready(sdAssetDictionary, completion);
    }

    void ShowCelebratingCharacters(List<CharacterBirthdayCelebration> characterBirthdayCelebrations)
    {
        // The list is rebuilt on every call. Example: 5 celebrations and 3 positions show and
        // later animate only the first 3.
        shownCharacterBirthdayCelebrations = new List<CharacterBirthdayCelebration>();
        var index = 0;
        foreach (var characterBirthdayCelebration in characterBirthdayCelebrations)
        {
            if (!ListUtil.IsIndexInside(celebratedCharacterPositions, index))
            {
                break;
            }

            celebratingCharacterView.SsMotionManager.Show(characterBirthdayCelebration.SdAssetCode, celebratedCharacterPositions[index].localPosition, characterScale);
            shownCharacterBirthdayCelebrations.Add(characterBirthdayCelebration);
            ++index;
        }
    }

    void PlayCharactersMotion()
    {
        if (celebratingCharacterView == null)
        {
            return;
        }

        foreach(var characterBirthdayCelebration in shownCharacterBirthdayCelebrations)
        {
             // Celebrating characters loop their motions; only the birthday character plays a
             // one-shot motion.
             celebratingCharacterView.PlayLoop(characterBirthdayCelebration.SdAssetCode, characterBirthdayCelebration.SsMotionType, characterBirthdayCelebration.SsMotionNumber);
        }

        PlayBirthdayCharacterMotion();
    }

    void PlayBirthdayCharacterMotion()
    {
        if (birthdayCharacterView == null)
        {
            return;
        }

        // The tap layer stays off until the one-shot motion's callback, so taps cannot restart it
        // mid-play.
        UIUtil.TrySetActive(characterTapLayer, false);
        birthdayCharacterView.PlayOnce(response.CharacterBirthday.SdAssetCode,
                                       userCharacterBirthday.SsMotionType,
                                       userCharacterBirthday.SsMotionNumber,
                                       (_go) =>
        {
            UIUtil.TrySetActive(characterTapLayer, true);
        });
    }

    void PlayStoryBlock(ControllerParameter controllerParameter, Action<StoryLoginStyleController> onAddController, Action completion)
    {
        AppApplication.AddController<StoryLoginStyleController>(controllerParameter, (_controller) =>
        {
            var controller = _controller as StoryLoginStyleController;
            // Lets the caller capture the story controller so a later chain step can remove it.
            if (onAddController != null)
            {
                onAddController(controller);
            }

            // ストーリーの再生準備ができたタイミングでストーリーコントローラから呼ばれる
            controller.OnReadyToPlayStory = () =>
            {
                controller.PlayStory();
                // The cover is lifted only once the story is ready, so its loading stays hidden
                // behind the white cover.
                transitionAnimator.PlayFromCover(null);
            };
            // ストーリーが終了したタイミングで呼ばれる
            controller.completion = () =>
            {
                controller.SetTouchable(false); // フェードアウトが始まったらストーリーの操作は無効化する
                if (completion != null)
                {
                    completion();
                }
            };
        }, isTransition:true, loadingType:Loading.LoadingViewType.Mini);
    }

    void PlaySendCake(CharacterBirthdayMakeCakeResponse makeCakeResponse)
    {
        // The back key stays suspended for the whole sequence, apart from the rank-up modal, and
        // is restored in the final step.
        Service<BackKeyService>.SharedInstance.IsSuspended = true;

        cakeIdIsMakableMap = makeCakeResponse.CakeIdIsMakableMap;
        userCharacterBirthday = makeCakeResponse.UserCharacterBirthday;

        // New assets are merged into the shared dictionary, which the story, present list and
        // rebuilt views read.
        assetDictionary.Merge(makeCakeResponse.AssetDictionary);

        StoryLoginStyleController controller = null;

        // Steps are queued in the order added and started by Execute at the end; callback steps
        // wait for their `_completion`.
        ActionChainManager chainManager =  ActionChainManager.Create(gameObject);
        chainManager.Add((_completion) => // アイキャッチ
        {
            transitionAnimator.PlayToCover(_completion);
        });
        chainManager.Add((_completion) => // オープニングストーリー
        {
            var param = new ControllerParameter();
            param.Add(StoryController.ParameterKey.Story, makeCakeResponse.ResultStory);
            param.Add(StoryController.ParameterKey.Assets, assetDictionary);
            var mainmotionAsset = Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Live2DMainmotions);
            // Adds the main motion asset under its own code, replacing any entry with that code.
            assetDictionary[mainmotionAsset.Code] = mainmotionAsset;
            param.Add(StoryController.ParameterKey.IsDataSet, true);
            PlayStoryBlock(param, (_controller) =>
            {
                controller = _controller;
            }, _completion);
        });
        // The result view gets the make-cake response's own asset dictionary rather than the
        // merged one.
        chainManager.Add((_completion) => // ケーキ作成結果
        {
            var view = PresentModalView<CharacterBirthdayResultView>(CharacterBirthdayResultView.Prefab);
            view.Play(makeCakeResponse.ResultType, makeCakeResponse.StoryAction, makeCakeResponse.UserCard, makeCakeResponse.AssetDictionary, () =>
            {
                view.Close();
                _completion();
            });
        });
        // Runs only on a rank-up; the back key works while this modal is open and is suspended
        // again when it closes.
        if (makeCakeResponse.UserCharacterLove != null && makeCakeResponse.UserCharacterLove.RankUpNow)
        {
            chainManager.Add((_completion) => // 愛感情ランクアップ
            {
                var view = PresentModalView<CharacterLoveRankUpView>(CharacterLoveRankUpView.Prefab);

                Service<BackKeyService>.SharedInstance.IsSuspended = false;
                view.Play(makeCakeResponse.UserCharacterLove, () =>
                {
                    view.Close();
                    Service<BackKeyService>.SharedInstance.IsSuspended = true;
                    _completion();
                });
            });
        }
        // The present dialog is queued only when there is at least one present; it continues the
        // chain when closed.
        if (makeCakeResponse.Presents.Count > 0) // プレゼントダイアログ
        {
            chainManager.Add((_comletion) =>
            {
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Open);
                var view = PresentModalView<PresentListNoticeView>(PresentListNoticeView.Prefab, isBackKeyClose:true);
                view.Initialize(makeCakeResponse.PresentListTitle, makeCakeResponse.Presents, assetDictionary, true);
                view.AddOnCloseDelegate((_layer) =>
                {
                    _comletion();
                });
            });
        }
        chainManager.Add((_completion) => // アイキャッチ
        {
            transitionAnimator.PlayToCover(_completion);
        });
        // Removes the opening story controller captured earlier; this must happen before the next
        // story reassigns `controller`.
        chainManager.Add(() => // オープニングストーリー
        {
            AppApplication.RemoveController(controller);
        });
        chainManager.Add((_completion) => // エンディングストーリー
        {
            var param = new ControllerParameter();
            var story = new Story();
            // The ending story is built from its id alone, without the asset-dictionary and
            // data-set entries of the opening story.
            story.Id = makeCakeResponse.CelebrationStoryId;
            param.Add(StoryController.ParameterKey.Story, story);
            PlayStoryBlock(param, (_controller) =>
            {
                controller = _controller;
            }, _completion);
        });
        chainManager.Add((_completion) => // アイキャッチ
        {
            transitionAnimator.PlayToCover(_completion);
        });
        // The ending story controller is removed, and the shared celebrating view is cleared
        // before the new pickups' assets are readied, so old characters do not remain.
        chainManager.Add((_completion) =>
        {
            AppApplication.RemoveController(controller);
            celebratingCharacterView.SsMotionManager.Clear();
            ReadyCelebratingCharacters(makeCakeResponse.PickupCharacterBirthdayCelebrations, _completion);
        });
        // Recreates the animation views before UpdateView, whose early return would otherwise skip
        // the rebind, then shows the new celebrating characters.
        chainManager.Add(() =>
        {
            InitializeFrontAndBackAnimationView();
            UpdateView();
            ShowCelebratingCharacters(makeCakeResponse.PickupCharacterBirthdayCelebrations);
        });
        chainManager.Add((_completion) => // アイキャッチ
        {
            // Motions start as the cover lifts, so the rebuilt room is already animating when it
            // is revealed.
            transitionAnimator.PlayFromCover(_completion);
            PlayCharactersMotion();
        });
        chainManager.Add(() =>
        {
            PlayBGM();
            Service<BackKeyService>.SharedInstance.IsSuspended = false;
        });
        chainManager.Execute();
    }

    void SendCake(int cakeId)
    {
        // Called by the make-cake modal with the chosen cake id.
        var request = new CharacterBirthdayMakeCakeRequest(response.CharacterBirthday.Id, cakeId);
        CommunicateServer(request, (_response) =>
        {
            var makeCakeResponse = _response as CharacterBirthdayMakeCakeResponse;
            PlaySendCake(makeCakeResponse);
        });
    }

    /// <summary>
    /// Closes any existing views first, so each call leaves exactly one back view and one front
    /// view; PlaySendCake relies on this to rebuild them.
    /// </summary>
    void InitializeFrontAndBackAnimationView()
    {
        if (backAnimationView != null)
        {
            backAnimationView.Close();
            backAnimationView = null;
        }
        if (frontAnimationView != null)
        {
            frontAnimationView.Close();
            frontAnimationView = null;
        }

        backAnimationView = AddView<SsMotionView>(SsMotionView.Prefab, (LayerDefine.LayerDepth)backAnimationLayer.LayerDepth);
        frontAnimationView = AddView<SsMotionView>(SsMotionView.Prefab, (LayerDefine.LayerDepth)frontAnimationLayer.LayerDepth);
    }

    public void OnClickMakeCake()
    {
        var view = PresentModalView<CharacterBirthdayMakeCakeView>(CharacterBirthdayMakeCakeView.Prefab, isBackKeyClose:true);
        // Passes the current fields, so the modal sees the makable map and state updated by the
        // latest cake.
        view.Initialize(userCharacterBirthday,
                        response.CharacterBirthdayCakeMap,
                        response.MaxMakableCakeCount,
                        response.CakeIdHeartCountMap,
                        cakeIdIsMakableMap,
                        response.MaterialGroupKey,
                        response.DisplayMaterialTypeIds,
                        assetDictionary,
                        SendCake);
    }
}
