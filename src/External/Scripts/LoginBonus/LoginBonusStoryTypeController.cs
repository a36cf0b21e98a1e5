/*
 * Plays the story-type login bonus presentation. onWillAppear reads the user bonus, the asset
 * dictionary and the history flag. It merges the preloaded motion asset into the dictionary, then
 * loads the daily animation asset and initialises the Live2D character before finishing the
 * transition. onAppear creates the touch blocking view, the bonus board and two SpriteStudio
 * motion views that Play relies on. Play chains the steps: title, board and character slide in,
 * stamp, tap, an optional bonus dialog, a white cover transition, an optional story, the next
 * bonus character and reward, a last tap and the caller's completion. The two views added to the
 * root controller are closed in OnDisappear.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class LoginBonusStoryTypeController : AppPrefabController
{
    #region ------ Parameters
    public class ParameterKey
    {
        /// <summary>
        /// nameof makes the key the string "UserLoginBonus".
        /// </summary>
        public static readonly string UserLoginBonus = nameof(UserLoginBonus);
        public static readonly string Assets = "Assets";
        public static readonly string IsPlayAsHistory = "IsPlayAsHistory";
    }
    #endregion

    #region Prefab
    public static string PrefabDirPath
    {
        get
        {
            return "Prefabs/MyPage";
        }
    }

    public static string PrefabName
    {
        get
        {
            return "LoginBonusStoryTypeController";
        }
    }
    #endregion

    #region ------ Parts root name
    /// <summary>
    /// These names of animation parts are looked up with GetObject in the login bonus and daily
    /// assets, so they must match the parts inside those assets.
    /// </summary>
    class PartsRootName
    {
        public static readonly string Title = "loginBonus_title";
        public static readonly string Stamp = "loginBonus_stamp";
        public static readonly string TranstionBefore = "transtion_before";
        public static readonly string TranstionAfter = "transtion_after";
        public static readonly string PartsRadial = "parts_radial";
    }
    #endregion

    class ObjectName
    {
        /// <summary>
        /// Name of an object inside the stamp animation. PlayStampAnimation rescales it by looking
        /// it up in the name-to-object map.
        /// </summary>
        public static readonly string Stamp = "NewCell_3_2";
    }

    /// <summary>
    /// These keys are registered with SsMotionUtil.SetCallBack so that actions fire at named points
    /// inside an animation rather than at its end.
    /// </summary>
    class CallbackKey
    {
        public static readonly string AppearBoard = "appear_loginBonus_board";
        public static readonly string CoverWhite = "cover_white";
    }
    [SerializeField] UIPanel characterView;
    [SerializeField] Live2DCharacterHelper characterHelper;
    [SerializeField] Transform boardStartPosition;
    [SerializeField] Transform characterEndPosition;
    [SerializeField] Transform touchScreenPosition;

    UserLoginBonus userLoginBonus;
    Dictionary<string, Asset> assets;
    /// <summary>
    /// When true, Play skips the bonus dialog step. The detail screen passes true for replays.
    /// </summary>
    bool isPlayAsHistory;

    /// <summary>
    /// Duration in seconds shared by the board tween, the character view tween and the character
    /// move in Play's slide step.
    /// </summary>
    private static readonly float slideDuration = 0.5f;
    /// <summary>
    /// Scales the stamp object on X and Y while leaving Z at 1.
    /// </summary>
    private static readonly Vector3 stampScale = new Vector3(0.83f, 0.83f, 1f);

    Asset loginBonusAsset;
    Asset dailyLoginBonusAsset;
    Asset motionAsset;
    PlainView touchDefenseView;
    SsMotionView motionView;
    /// <summary>
    /// Added to the root controller at layer L9, the same layer as the white cover views. For that
    /// reason OnDisappear closes it explicitly.
    /// </summary>
    SsMotionView transitionalMotionView;
    LoginBonusBoardView loginBonusBoardView;
    /// <summary>
    /// Set by the stamp step and destroyed once the white cover is up, when the board cell receives
    /// the real stamp.
    /// </summary>
    GameObject stampObject;

    #region ------ Life Cycle

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        userLoginBonus = controllerParameter.GetValue<UserLoginBonus>(ParameterKey.UserLoginBonus);
        assets = controllerParameter.GetValue<Dictionary<string, Asset>>(ParameterKey.Assets);
        isPlayAsHistory = controllerParameter.GetValue<bool>(ParameterKey.IsPlayAsHistory);

        // The title, stamp and both transition animations are all taken from this asset.
        loginBonusAsset = assets.Asset(userLoginBonus.LoginBonus.AnimationAssetCode);
        motionAsset = Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Live2DMainmotions);
        // After the merge, the dictionary handed to the character helper, the board, the dialog
        // and the story controller also holds the motion asset.
        assets.Merge(PreloadAssetCodes.Live2DMainmotions, motionAsset);

        // The transition completes only after both the asynchronous asset load and the character
        // initialisation have called back. This guarantees dailyLoginBonusAsset is set before
        // onAppear and Play run.
        Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.AnimationDailyLoginBonus, (Asset _asset) => {
            this.dailyLoginBonusAsset = _asset;
            this.characterHelper.Initialize(userLoginBonus.Character, userLoginBonus.Costume, null, assets, motionAsset, () => {
                completion(ControllerTransitionStatus.Completed);
            });
        });
    }

    public override void onAppear()
    {
        touchDefenseView = AppApplication.RootController.AddView<PlainView>(PlainView.Prefab, LayerDefine.LayerDepth.SecondBackGroundLayerL1);
        // The returned component is not kept; the call is made only for its effect on the layer's
        // game object.
        ComponentUtil.GetComponent<TouchEventListener>(touchDefenseView.Layer.gameObject);

        loginBonusBoardView = this.AddView<LoginBonusBoardView>(LoginBonusBoardView.Prefab, LayerDefine.LayerDepth.SecondUILayerL5);
        loginBonusBoardView.Initialize(userLoginBonus, assets);

        // The board starts at boardStartPosition's X and Y; the slide step in Play tweens it to
        // zero.
        PositionUtil.LocalPositionAtXY(loginBonusBoardView.gameObject, boardStartPosition.transform.localPosition.x, boardStartPosition.transform.localPosition.y);

        motionView = this.AddView<SsMotionView>(SsMotionView.Prefab, LayerDefine.LayerDepth.SecondUILayerL7);

        transitionalMotionView = AppApplication.RootController.AddView<SsMotionView>(SsMotionView.Prefab, LayerDefine.LayerDepth.SecondUILayerL9);
    }

    /// <summary>
    /// Only the views added to the root controller are closed here, and each one only if onAppear
    /// created it.
    /// </summary>
    public override void OnDisappear()
    {
        if(touchDefenseView != null)
        {
            touchDefenseView.Close();
        }
        if (transitionalMotionView != null)
        {
            transitionalMotionView.Close();
        }
    }
    #endregion

    #region ------ 挙動一連
    /// <summary>
    /// Must be called after onAppear, because the steps use the motion views and the board view it
    /// creates. Each step advances only when its animation, tap, dialog or controller calls back.
    /// </summary>
    public void Play(Action completion)
    {
        LoginBonusBackgroundView loginBonusBackgroundView = this.AddView<LoginBonusBackgroundView>(LoginBonusBackgroundView.Prefab, LayerDefine.LayerDepth.SecondBackGroundLayerL1);
        loginBonusBackgroundView.Initialize();
        // Every cover transition assigns a new white cover here, and the last step closes
        // whichever cover is still set.
        WhiteCoverView coverView = null;
        ActionChainManager actionChain = ActionChainManager.Create(gameObject);
        actionChain.Add((System.Action _completion) => {
            characterHelper.Show();
            characterHelper.PlayIdleMotion();
            PlayTitleAnimation(_completion);
        });
        actionChain.Add((System.Action _completion) => {
            // The board and the character view tween to zero at the same time. The chain waits
            // only on the character move, which has the same duration.
            FluentSyntax.Then(TweenXYZ.Add(loginBonusBoardView.gameObject, slideDuration, Vector3.zero), () => { });
            FluentSyntax.Then(TweenXYZ.Add(characterView.gameObject, slideDuration, Vector3.zero), () => { });
            characterHelper.MoveHorizontalByLinear(characterEndPosition.localPosition, slideDuration, () => {
                /// コントローラからは必要ないだろうと思ったがコントローラからコマンドを送れない
                characterHelper.PlayVoice(userLoginBonus.Voice);
                _completion();
            });
        });
        actionChain.Add((System.Action _completion) => {
            // The stamp step advances when the stamp animation's PlayOnce callback fires, and the
            // stamp object is kept so it can be destroyed later.
            stampObject = PlayStampAnimation(_completion);
        });
        actionChain.Add((System.Action _completion) => {
            ShowTouchScreenView(_completion);
        });

        if (!isPlayAsHistory)
        {
            actionChain.Add((System.Action _completion) => {
                ShowBonusDialog(_completion);
            });
        }

        actionChain.Add((System.Action _completion) => {
            // The stamp animation is swapped for the stamp on the cell only after the cover is
            // added, so the change is hidden under the cover.
            PlayTransitionalAnimationToCover(() => {
                coverView = AppApplication.RootController.AddView<WhiteCoverView>(WhiteCoverView.Prefab, LayerDefine.LayerDepth.SecondUILayerL9);
                Destroy(stampObject);
                loginBonusBoardView.LatestLoginBonusContentView.PutStamp();
                _completion();
            });
        });

        // The story step is added only when the bonus carries a story.
        if (userLoginBonus.Story != null)
        {
            actionChain.Add((System.Action _completion) => {
                // The local root is hidden while the story plays, and the step after this one
                // shows it again.
                UIUtil.TrySetActive(GetLocalRootGameObject(), false);
                ControllerParameter controllerParameter = new ControllerParameter();
                controllerParameter.Add(StoryController.ParameterKey.Story, userLoginBonus.Story);
                controllerParameter.Add(StoryController.ParameterKey.Assets, assets);
                controllerParameter.Add(StoryController.ParameterKey.IsDataSet, true);
                // Guards the completion callback so that only its first call runs the cover
                // transition, removes the controller and advances the chain. A second call is
                // ignored.
                bool isInTransition = false;
                AppApplication.AddController<StoryLoginStyleController>(controllerParameter,
                (IController _controller) => {
                    StoryLoginStyleController controller = _controller as StoryLoginStyleController;
                    // When the story is ready, it starts and the transition out of the cover runs.
                    // The cover closes at the CoverWhite point, and the null completion is allowed
                    // because the callee checks for it.
                    controller.OnReadyToPlayStory = () => {
                        controller.PlayStory();
                        PlayTransitionalAnimationFromCover(() => {
                            coverView.Close();
                        }, null);
                    };
                    controller.completion = () => {
                        controller.SetTouchable(false);
                        if (!isInTransition)
                        {
                            PlayTransitionalAnimationToCover(() => {
                                // This replaces coverView with the new cover that hides the
                                // removal of the story controller.
                                coverView = AppApplication.RootController.AddView<WhiteCoverView>(WhiteCoverView.Prefab, LayerDefine.LayerDepth.SecondUILayerL9);
                                AppApplication.RemoveController(controller);
                                _completion();
                            });
                            isInTransition = true;
                        }
                    };
                }, true, Loading.LoadingViewType.None);
            });
        }

        // Shows the root again and reinitialises the character with the next bonus character and
        // costume. The chain waits for that initialisation to finish.
        actionChain.Add((System.Action _completion) => {
            UIUtil.TrySetActive(GetLocalRootGameObject(), true);
			characterHelper.Initialize(userLoginBonus.NextBonusCharacter, userLoginBonus.NextBonusCostume, null, assets, motionAsset, () => {
                _completion();
            });
        });

        actionChain.Add((System.Action _completion) => {
            characterHelper.Show();
            characterHelper.PlayIdleMotion();
            // A duration of 0 places the character at the end position straight away.
            characterHelper.MoveHorizontalByLinear(characterEndPosition.localPosition, 0, _completion);
        });
        actionChain.Add((System.Action _completion) => {
            // Returns early with no effect when the board has no next bonus cell.
            PlayNextBonusAnimation();
            /// コントローラからは必要ないだろうと思ったがコントローラからコマンドを送れない
            characterHelper.PlayVoice(userLoginBonus.NextVoice);
            AppApplication.RootController.PlayBGM();
            // The cover closes at the CoverWhite point in the middle of the animation, while the
            // chain advances only when the whole animation ends.
            PlayTransitionalAnimationFromCover(() => {
                coverView.Close();
            }, () => {
                _completion();
            });
        }); 
        actionChain.Add((System.Action _completion) => {
            ShowTouchScreenView(_completion);
        });

        // Closes the cover if one is still set and then calls the caller's completion, which may
        // be null.
        actionChain.Add(() => {
            if(coverView != null)
            {
                coverView.Close();
            }
            if(completion!=null)
            {
                completion();
            }
        });
        actionChain.Execute();
    }

    /// <summary>
    /// The completion is tied to the AppearBoard callback key rather than the end of the animation,
    /// so the slide step starts as soon as the board appears.
    /// </summary>
    void PlayTitleAnimation(System.Action completion)
    {
        //タイトルの出現 ログインボーナスの下地が現れる
        Script_SpriteStudio_Root root = loginBonusAsset.GetObject<GameObject>(PartsRootName.Title).GetComponent<Script_SpriteStudio_Root>();
        GameObject gameObject = motionView.PlayOnce(root, Vector3.zero, true);
        Dictionary<string, Action> callbacks = new Dictionary<string, Action>();
        callbacks.Add(CallbackKey.AppearBoard, completion);
        SsMotionUtil.SetCallBack(gameObject, callbacks);
    }

    /// <summary>
    /// The completion runs when the stamp animation finishes. TransformBinder ties the returned
    /// object to the latest bonus cell so the stamp follows that cell.
    /// </summary>
    GameObject PlayStampAnimation(Action completion)
    {
        //次回アイテムに出現させたいスタンプアニメーションを当該 連続ログインボーナスセル部分に出現させる loginBobus_stamp
        LoginBonusContentView loginBonusContentView = loginBonusBoardView.LatestLoginBonusContentView;
        Script_SpriteStudio_Root root = loginBonusAsset.GetObject<GameObject>(PartsRootName.Stamp).GetComponent<Script_SpriteStudio_Root>();
        GameObject gameObject = motionView.PlayOnce(root, Vector3.zero, false, (GameObject _go) => {
            completion();
        });
        Dictionary<string, GameObject> gameObjects = SsMotionUtil.GetNameObjectMap(gameObject);
        // The dictionary indexer throws KeyNotFoundException if the animation has no object with
        // this name.
        gameObjects[ObjectName.Stamp].transform.localScale = stampScale;
        gameObject.gameObject.AddComponent<TransformBinder>().Bind(loginBonusContentView.gameObject);
        return gameObject;
    }

    /// <summary>
    /// The chain continues only when the dialog closes. The Open sound effect plays as it is
    /// presented.
    /// </summary>
    void ShowBonusDialog(Action completion)
    {
        LoginBonusDialogView loginBonusDialog = this.PresentModalView<LoginBonusDialogView>(LoginBonusDialogView.Prefab, true, true);
        Content content = userLoginBonus.Bonus;
        int day = userLoginBonus.DayCount;

        loginBonusDialog.Initialize(assets, content, day);
        loginBonusDialog.AddOnCloseDelegate((UILayerView _layer) => {
            completion();
        });

        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Open);
    }

    /// <summary>
    /// The completion fires when the animation ends and may be null.
    /// </summary>
    void PlayTransitionalAnimationToCover(Action completion)
    {
        Script_SpriteStudio_Root root = loginBonusAsset.GetObject<GameObject>(PartsRootName.TranstionBefore).GetComponent<Script_SpriteStudio_Root>();
        GameObject gameObject = transitionalMotionView.PlayOnce(root, Vector3.zero, true, (GameObject _go) => {
            if (completion != null)
            {
                completion();
            }
        });
    }

    /// <summary>
    /// onCover fires at the CoverWhite point inside the animation, and completion fires at its end.
    /// Either one may be null.
    /// </summary>
    void PlayTransitionalAnimationFromCover(Action onCover, Action completion)
    {
        Script_SpriteStudio_Root root = loginBonusAsset.GetObject<GameObject>(PartsRootName.TranstionAfter).GetComponent<Script_SpriteStudio_Root>();
        GameObject gameObject = transitionalMotionView.PlayOnce(root, Vector3.zero, true, (GameObject _go) => {
            if (completion != null)
            {
                completion();
            }
        });
        Dictionary<string, Action> callbacks = new Dictionary<string, Action>();
        callbacks.Add(CallbackKey.CoverWhite, onCover);
        SsMotionUtil.SetCallBack(gameObject, callbacks);

    }

    /// <summary>
    /// Moves the next bonus cell into a new PlainView at layer L8, so it is drawn on a different
    /// layer while keeping its on-screen X and Y. It then adds the effect component and loops the
    /// radial animation from the daily asset, bound to that cell.
    /// </summary>
    void PlayNextBonusAnimation()
    {
        LoginBonusContentView loginBonusContentView = loginBonusBoardView.NextLoginBonusContentView;
        if (loginBonusContentView == null)
        {
            return;
        }

        //連続ログインボーナスセルのレイヤーを変更するため
        PlainView plainView = this.AddView<PlainView>(PlainView.Prefab, LayerDefine.LayerDepth.SecondUILayerL8);
        var prevPos = loginBonusContentView.transform.position;
        GameObjectUtil.BelongToParentGameObject(loginBonusContentView.gameObject, plainView.gameObject);
        // Assigning a Vector2 to position sets the world Z to 0. The next line then zeroes the
        // local Z under the new parent.
        loginBonusContentView.gameObject.transform.position = new Vector2(prevPos.x, prevPos.y);
        PositionUtil.LocalPositionAtZ(loginBonusContentView.gameObject, 0);
        loginBonusContentView.gameObject.AddComponent<NextLoginBonusEffectFunction>();

        Script_SpriteStudio_Root root = dailyLoginBonusAsset.GetObject<GameObject>(PartsRootName.PartsRadial).GetComponent<Script_SpriteStudio_Root>();
        GameObject gameObject = motionView.PlayLoop(root, Vector3.zero);
        gameObject.gameObject.AddComponent<TransformBinder>().Bind(loginBonusContentView.gameObject);
    }

    /// <summary>
    /// Presents the modal that calls onTouchScreen and moves its touch object to
    /// touchScreenPosition's X and Y.
    /// </summary>
    void ShowTouchScreenView(Action onTouchScreen)
    {
        var view = TouchScreenView.PresentTouchScreenView(this, onTouchScreen, LayerDefine.LayerDepth.ModalLayerL1);
        PositionUtil.LocalPositionAtXY(view.TouchScreenObject, touchScreenPosition.localPosition.x, touchScreenPosition.localPosition.y);
    }
    #endregion
}
