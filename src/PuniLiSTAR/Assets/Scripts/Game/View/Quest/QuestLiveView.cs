/*
 * Runs a staged appearance sequence for a raid live, then waits for the player to accept, reject
 * or postpone it. Initialize hides every UI part, adds a plain background view, loads the
 * appearance animation asset and plays an intro background animation. Named callbacks on that
 * animation drive the rest: the requester step shows the background texture, the requester
 * animation and the comment; the detail step shows title, level, time and buttons; the loop step
 * swaps the intro for a looping background. Helper views sit at depths offset −4 to −1 from this
 * view's layer, and close() closes them and releases the loaded asset.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// クエストライブビュー
/// </summary>
public class QuestLiveView : UILayerView
{
    #region member properties

    [SerializeField]
    private UILabel comment;

    [SerializeField]
    private UILabel title;

    [SerializeField]
    private UISprite idolTypeIcon;

    [SerializeField]
    private UILabel level;

    [SerializeField]
    private UILabel time;

    [SerializeField]
    private GameObject acceptButton;

    [SerializeField]
    private GameObject rejectButton;

    [SerializeField]
    private GameObject laterButton;

    [SerializeField]
    private UITexture background;

    /// <summary>
    /// Name prefix of the requester animation materials whose texture is replaced with the live's
    /// card image.
    /// </summary>
    private static readonly string replaceAttackerMaterialPrefix = "replace-attacker";

    /// <summary>
    /// Live being presented; every callback reads its Live data, Level and escape time.
    /// </summary>
    private RaidLive raidLive;

    private Dictionary<string, Asset> assetDictionary;

    /// <summary>
    /// Called when the player rejects or postpones; accept goes through onClickAcceptButton
    /// instead.
    /// </summary>
    private Action completion;

    /// <summary>
    /// Helper views are created lazily by the callbacks, so any of them can still be null when the
    /// view closes.
    /// </summary>
    private PlainView backgroundView;

    private SsMotionView backgroundAnimationView;

    private SsMotionView requestorView;

    private SsMotionView detailView;

    /// <summary>
    /// Intro background instance; the loop callback destroys it before starting the looping
    /// version.
    /// </summary>
    private GameObject backgroundAnimationObject;

    private SsAnimationAsset liveAppearAnimationAsset;

    /// <summary>
    /// Assets loaded for the sequence, handed to the release service when the view closes.
    /// </summary>
    private List<Asset> loadedAssets;

    private Action onClickAcceptButton;

    private Action onShowDetail;

    #endregion

    #region class definition

    private class PartsRootNames
    {
        public static readonly string Background = "raidLive_appear_bg";
        public static readonly string BackgroundEmergency = "raidLive_appear_bg_emergency";
        public static readonly string BackgroundLoop = "raidLive_appear_bg_loop";
        public static readonly string BackgroundLoopEmergency = "raidLive_appear_bg_loop_emergency";
        public static readonly string Requestor = "raidLive_appear_Requester";
        public static readonly string Detail = "raidLive_appear_detail";
        public static readonly string DetailOversize = "raidLive_appear_detail_oversize";
        public static readonly string DetailEmergency = "raidLive_appear_detail_emergency";
        }

    private class AnimationKey
    {
        public static readonly string AppearRequester = "appear_requester";
        public static readonly string AppearComment = "appear_p_comment";
        public static readonly string AppearDetail = "appear_detail";
        public static readonly string Comment = "p_comment";
        public static readonly string AppearObject = "appear_object";
        public static readonly string Level = "p_text_level";
        public static readonly string Time = "p_text_limit";
        public static readonly string AcceptButton = "p_btn_ok";
        public static readonly string RejectButton = "p_btn_cancel";
        public static readonly string LaterButton = "p_btn_after";
        public static readonly string Loop = "loop";
    }

    #endregion

    #region static properties

    public static GameObject Prefab {
        get {
            return (GameObject)Resources.Load("Prefabs/Quest/QuestLiveView");
        }
    }

    #endregion

    /// <summary>
    /// Set to false after a refusal and to true by the later button; the accept button leaves it
    /// unchanged.
    /// </summary>
    public bool IsAccepted { get; set; }

    #region public method

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="raidLive">レイドライブ</param>
    /// <param name="assetDictionary">アセット辞書</param>
    /// <param name="completion">演出完了時コールバック</param>
    /// <param name="onClickAcceptButton">ライブ受理ボタン押下時コールバック</param>
    public void Initialize(RaidLive raidLive, Dictionary<string, Asset> assetDictionary , Action completion, Action onClickAcceptButton, Action onShowDetail = null)
    {
        this.raidLive = raidLive;
        this.assetDictionary = assetDictionary;
        this.completion = completion;
        this.onClickAcceptButton = onClickAcceptButton;
        this.onShowDetail = onShowDetail;
        // Every part starts hidden and is revealed only when its animation callback fires.
        comment.gameObject.SetActive(false);
        title.gameObject.SetActive(false);
        idolTypeIcon.gameObject.SetActive(false);
        level.gameObject.SetActive(false);
        time.gameObject.SetActive(false);
        acceptButton.gameObject.SetActive(false);
        rejectButton.gameObject.SetActive(false);
        laterButton.gameObject.SetActive(false);
        background.gameObject.SetActive(false);

        // 背景表示
        backgroundView = this.ParentController().AddView<PlainView>(PlainView.Prefab, (LayerDefine.LayerDepth)(Layer.LayerDepth - 4));
        // Reparents the texture under the plain background view so it is drawn at that view's
        // depth.
        background.gameObject.BelongToParentGameObject(backgroundView.gameObject);

        // 演出開始
        List<string> assetCodeList = new List<string>()
        {
            PreloadAssetCodes.AnimationLiveAppear,
        };
        // Loads asynchronously, so the whole animation sequence starts only once the asset is
        // available.
        Service<PreloadAssetService>.SharedInstance.Load(assetCodeList, (_assets) =>
        {
            this.liveAppearAnimationAsset = new SsAnimationAsset();
            this.liveAppearAnimationAsset.Initialize(_assets[PreloadAssetCodes.AnimationLiveAppear]);

            this.loadedAssets = new List<Asset>();
            // Recorded so CloseViews can release it.
            this.loadedAssets.Add(_assets[PreloadAssetCodes.AnimationLiveAppear]);

            // 背景
            this.backgroundAnimationView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, (LayerDefine.LayerDepth)(Layer.LayerDepth - 3));
            string backgroundPrefabName;
            // Emergency lives use the emergency intro background; every other type uses the normal
            // one.
            if (raidLive.Live.LiveTypeValue == Live.LiveType.Emergency)
            {
                backgroundPrefabName = PartsRootNames.BackgroundEmergency;
            }
            else
            {
                backgroundPrefabName = PartsRootNames.Background;
            }
            var prefab = this.liveAppearAnimationAsset.GetRootPrefab(backgroundPrefabName);

            // フェードイン
            backgroundAnimationObject = this.backgroundAnimationView.PlayOnce(prefab, Vector3.zero, false, (_) => { });

            // Maps key names of the background animation to the handlers that continue the
            // sequence.
            Dictionary<string, Action> callBacks = new Dictionary<string, Action>();
            callBacks.Add(AnimationKey.AppearRequester, this.RequestorAnimationCallBack);
            callBacks.Add(AnimationKey.AppearDetail, this.DetailAnimationCallback);
            callBacks.Add(AnimationKey.Loop, this.LoopAnimationCallback);
            SsMotionUtil.SetCallBack(
                this.backgroundAnimationObject,
                callBacks);

            // Cheer sound effect played as the intro starts.
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Cheer, 0.4f);
        });

        // Runs at once without waiting for the load; the texture is set while the background
        // object stays hidden until the requester step.
        SetBackground(raidLive, assetDictionary);
    }

    /// <summary>
    /// Uses the live's own background when its asset code is non-null and present in the
    /// dictionary; otherwise it fetches the preloaded Background28 asynchronously and sets it when
    /// that arrives.
    /// </summary>
    private void SetBackground(RaidLive raidLive, Dictionary<string, Asset> assetDictionary)
    {
        if (raidLive.Live.BackgroundAssetCode != null && assetDictionary.ContainsKey(raidLive.Live.BackgroundAssetCode))
        {
            this.background.SetTexture(assetDictionary[raidLive.Live.BackgroundAssetCode].GetMainAsset<Texture2D>());
        }
        else
        {
            Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Background28, (_asset) =>
            {
                this.background.SetTexture(_asset.GetMainAsset<Texture2D>());
            });
        }
    }

    #endregion

    #region animation callback

    /// <summary>
    /// Chooses the requester animation variant by idol type: Dance gives "red", Vocal gives "blue",
    /// and any other type gives "yellow". The choice is passed to PlayOnce with the prefab.
    /// </summary>
    private void RequestorAnimationCallBack()
    {
        string color;
        if (this.raidLive.Live.IdolType == IdolType.Dance)
        {
            color = "red";
        }
        else if (this.raidLive.Live.IdolType == IdolType.Vocal)
        {
            color = "blue";
        }
        else
        {
            color = "yellow";
        }

        // The background texture first becomes visible at this step.
        this.background.gameObject.SetActive(true);
        this.requestorView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, (LayerDefine.LayerDepth)(Layer.LayerDepth - 2));
        var prefab = this.liveAppearAnimationAsset.GetRootPrefab(PartsRootNames.Requestor);
        var runtimeObject = this.requestorView.PlayOnce(prefab, color, Vector3.zero, false, (_) => { });

        // 素材の張り替え
        var root = runtimeObject.GetComponentInChildren<Script_SpriteStudio_Root>();
        // Replaces the prefixed material textures with the card's transparent full image looked up
        // in assetDictionary.
        SsMotionUtil.SetMaterialTexture(
            root,
            replaceAttackerMaterialPrefix,
            this.assetDictionary,
            this.raidLive.Live.Card.TransparentFullAssetCode);

        // Name-to-object map of the spawned animation, used to find the nodes that UI parts are
        // pinned to.
        Dictionary<string, GameObject> objectMap = SsMotionUtil.GetNameObjectMap(runtimeObject);

        // 演出作成
        Dictionary<string, Action> callBacks = new Dictionary<string, Action>();
        callBacks.Add(AnimationKey.AppearComment, () =>
        {
            // The comment is shown only when this animation contains the comment node to pin it
            // to.
            if (objectMap.ContainsKey(AnimationKey.Comment))
            {
                this.comment.text = this.raidLive.Live.RequestComment;
                this.comment.gameObject.SetActive(true);
                this.comment.gameObject.AddComponent<TransformBinder>().Bind(objectMap[AnimationKey.Comment], Vector2.zero);
            }
        });
        SsMotionUtil.SetCallBack(runtimeObject, callBacks);

        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Skill2);
    }

    /// <summary>
    /// Chooses the detail animation by live type: Emergency uses the emergency variant, Large uses
    /// the oversize variant, and everything else uses the normal one. It then pins the UI parts to
    /// it.
    /// </summary>
    private void DetailAnimationCallback()
    {
        // ライブ詳細表示
        string prefabName;
        if (this.raidLive.Live.LiveTypeValue == Live.LiveType.Emergency)
        {
            prefabName = PartsRootNames.DetailEmergency;
        }
        else if (this.raidLive.Live.LiveTypeValue == Live.LiveType.Large)
        {
            prefabName = PartsRootNames.DetailOversize;
        }
        else
        {
            prefabName = PartsRootNames.Detail;
        }
        this.detailView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, (LayerDefine.LayerDepth)(Layer.LayerDepth - 1));
        var prefab = this.liveAppearAnimationAsset.GetRootPrefab(prefabName);
        var runtimeObject = this.detailView.PlayOnce(prefab, Vector3.zero, false, (_) => { });

        Dictionary<string, GameObject> objectMap = SsMotionUtil.GetNameObjectMap(runtimeObject);

        Dictionary<string, Action> callBacks = new Dictionary<string, Action>();
        // Title and idol icon are always shown; level, time and each button appear only when their
        // anchor node exists in the chosen variant.
        callBacks.Add(AnimationKey.AppearObject, () =>
        {
            this.title.text = this.raidLive.Live.Name;
            this.title.gameObject.SetActive(true);

            this.idolTypeIcon.spriteName = this.GetIdolTypeIconSpriteName(this.raidLive.Live.IdolType);
            this.idolTypeIcon.gameObject.SetActive(true);
            // The icon's anchors are refreshed after activation so it lays out at its anchored
            // position.
            this.idolTypeIcon.UpdateAnchors();

            if (objectMap.ContainsKey(AnimationKey.Level))
            {
                // For example, Level 12 gives "Lv.12".
                this.level.text = string.Format("Lv.{0}", this.raidLive.Level);
                this.level.gameObject.SetActive(true);
                this.level.gameObject.AddComponent<TransformBinder>().Bind(objectMap[AnimationKey.Level], Vector2.zero);
            }

            if (objectMap.ContainsKey(AnimationKey.Time))
            {
                // Time left until the live escapes. Hours and Minutes are TimeSpan components, not
                // totals; for example, 2 h 5 min left gives 2 and 5.
                TimeSpan remainTime = this.raidLive.EscapedAt - GameKit.Service<TimeService>.SharedInstance.CurrentTime;
                this.time.text = string.Format(AppLocalization.Dictionary.QuestLiveAppearRemainTimeLabel, remainTime.Hours, remainTime.Minutes);
                this.time.gameObject.SetActive(true);
                this.time.gameObject.AddComponent<TransformBinder>().Bind(objectMap[AnimationKey.Time], Vector2.zero);
            }
            
            if (objectMap.ContainsKey(AnimationKey.AcceptButton))
            {
                this.acceptButton.gameObject.SetActive(true);
                this.acceptButton.gameObject.AddComponent<TransformBinder>().Bind(objectMap[AnimationKey.AcceptButton], Vector2.zero);
            }

            if (objectMap.ContainsKey(AnimationKey.RejectButton))
            {
                this.rejectButton.gameObject.SetActive(true);
                this.rejectButton.gameObject.AddComponent<TransformBinder>().Bind(objectMap[AnimationKey.RejectButton], Vector2.zero);
            }

            if (objectMap.ContainsKey(AnimationKey.LaterButton))
            {
                this.laterButton.gameObject.SetActive(true);
                this.laterButton.gameObject.AddComponent<TransformBinder>().Bind(objectMap[AnimationKey.LaterButton], Vector2.zero);
            }
        });
        SsMotionUtil.SetCallBack(runtimeObject, callBacks);

        // Optional hook, run after the detail step has been set up.
        if(onShowDetail != null)
        {
          onShowDetail();
        }
    }

    /// <summary>
    /// Replaces the one-shot intro background with the looping version on the same motion view.
    /// </summary>
    private void LoopAnimationCallback()
    {
        UnityEngine.Object.Destroy(this.backgroundAnimationObject);

        string backgroundPrefabName;
        if (this.raidLive.Live.LiveTypeValue == Live.LiveType.Emergency)
        {
            backgroundPrefabName = PartsRootNames.BackgroundLoopEmergency;
        }
        else
        {
            backgroundPrefabName = PartsRootNames.BackgroundLoop;
        }
        var backgroundAnimation = this.liveAppearAnimationAsset.GetRootPrefab(backgroundPrefabName);
        this.backgroundAnimationView.PlayLoop(backgroundAnimation, Vector3.zero);
    }

    #endregion

    #region private method

    /// <summary>
    /// Maps idol type to its icon sprite name; any other type gets an empty name.
    /// </summary>
    private string GetIdolTypeIconSpriteName(IdolType type)
    {
        switch (type)
        {
            case IdolType.Dance:
                return "icon_dance";
            case IdolType.Vocal:
                return "icon_vocal";
            case IdolType.Perf:
                return "icon_performance";
        }
        return string.Empty;
    }

    /// <summary>
    /// Asks for confirmation, sends the refusal to the server, and only after the response marks
    /// the live not accepted and finishes.
    /// </summary>
    public void OnClickRejectButton()
    {
        // ライブ受理お断りの確認ダイアログ表示
        this.ParentController().ShowDialogView(AppLocalization.Dictionary.LiveRefuseConfirmMessage, null, () =>
        {
            // ライブ受理お断り送信
            RaidLiveRefuseRequest request = new RaidLiveRefuseRequest(raidLive.Id);
            this.ParentController().CommunicateServer(request, (ServerResponse response) =>
            {
                this.IsAccepted = false;
                this.completion();
            });
        }, null, true, true, false);
    }

    /// <summary>
    /// Accept handling is left entirely to the caller's callback.
    /// </summary>
    public void OnClickAcceptButton()
    {
        onClickAcceptButton();
    }

    /// <summary>
    /// Postponing counts as accepted and ends the sequence straight away, with no server call.
    /// </summary>
    public void OnClickLaterButton()
    {
        this.IsAccepted = true;
        this.completion();
    }

    protected override void initialize()
    {
    }

    protected override void show()
    {
    }

    /// <summary>
    /// Closing this view also tears down the helper views it created.
    /// </summary>
    protected override void close()
    {
      this.CloseViews();
    }

    /// <summary>
    /// 演出に使ったビューを閉じる
    /// </summary>
    private void CloseViews()
    {
        // Each check covers a view whose creating callback may never have fired.
        if (backgroundView != null)
        {
            backgroundView.Close();
        }
        if (backgroundAnimationView != null)
        {
            backgroundAnimationView.Close();
        }
        if (requestorView != null)
        {
            requestorView.Close();
        }
        if (detailView != null)
        {
            detailView.Close();
        }
        // Hands the loaded assets to the release service for deferred release.
        Service<AssetReleaseService>.SharedInstance.ReleaseLater(loadedAssets, () =>
        {
        });
    }

    #endregion
}
