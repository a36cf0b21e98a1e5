/*
 * Shows one card's road board: before the screen appears it fetches the road detail from the
 * server, builds a RoadManager from it, sets up the board view, mini character and release
 * effects, and reports completion only after the preloaded assets arrive. Tapping a node opens a
 * modal dialog. Confirming it releases the node, either by coin or the normal way, then refreshes
 * the board, plays the release effect and sound, and may queue a story unlock or an
 * already-unlocked message. The fields road, cardTexture, roadDetailResponse and
 * roadEffectAnimationAsset are filled during loading and read by the tap handlers, so those
 * handlers depend on loading having finished.
 */
using GameKit;
using UnityEngine;
using static LayerDefine;
using System.Collections.Generic;
using UniRx;

public class RoadController : AppPrefabController
{
    [SerializeField]
    private RoadBoardView   boardView;
    [SerializeField]
    private RoadNodeDialogView  nodeDialogPrefab;
    [SerializeField]
    private RoadJewelDialogView jewelDialogPrefab;

    [SerializeField]
    private CardViewModel   cardViewModel;

    [SerializeField]
    private SsMotionView    ssMotionView;
    [SerializeField]
    private SsMotionView    ssMotionViewForeground;

    [SerializeField]
    private Transform       miniCharacterPosition;

    [SerializeField]
    private GKUILayer       uiLayer;

    [SerializeField]
    private RoadReleaseView releaseView;

    /// <summary>
    /// Built from each server response in onWillAppear; onAppear, onClickNode and onClickJewels all
    /// dereference it.
    /// </summary>
    private RoadManager         road;
    private MiniCharacterView   characterView;

    private Dictionary<string, Asset>   preloadAssetDictionary;
    /// <summary>
    /// Card detail texture currently shown; after an evolution release it is replaced so the next
    /// evolution uses it as the "before" image. It stays null if the load response had no such
    /// asset.
    /// </summary>
    private Texture2D                   cardTexture;

    /// <summary>
    /// Kept so PlayReleaseAudio can read the evolution voice code from the card as it was loaded.
    /// </summary>
    private RoadDetailResponse roadDetailResponse;

    /// <summary>
    /// Created inside the preload callback; onClickNode takes the node selection effect from it.
    /// </summary>
    private SsAnimationAsset    roadEffectAnimationAsset;

    public class ParameterKey
    {
        public static readonly string UserCard    = typeof(UserCard).Name;
    }

    private static class AnimationRootPrefabName
    {
        public static readonly string SelectEffect          = "road_effect1";
    }

    public static string PrefabDirPath { get { return "Prefabs/Road"; } }
    public static string PrefabName { get { return "RoadController"; } }

    protected override string BGMAssetCode {
        get {
            return PreloadAssetCodes.BGMMain;
        }
    }

    /*
     * 通信処理
     */
    public override void onWillAppear(ControllerParameter controllerParameter, System.Action<IControllerTransitionStatus> completion)
    {
        // The key is the type name "UserCard", so the caller must store the card under exactly
        // that key.
        UserCard userCard = controllerParameter.GetValue<UserCard>(ParameterKey.UserCard);

        RoadDetailRequest request = new RoadDetailRequest(userCard.CardId);
        CommunicateServerOnWillAppear(request,(ServerResponse _response)=>{
            roadDetailResponse = (RoadDetailResponse)_response;
            road = new RoadManager();
            road.Initialize(roadDetailResponse,(UserCard _userCard, RoadBoard _board, UserRoad _userRoad)=>{

                // The texture is stored only when the response contains it, so a missing asset
                // leaves cardTexture unchanged.
                if(roadDetailResponse.AssetDictionary.ContainsKey(_userCard.CardDetailTextureAssetCode)) {
                    cardTexture = roadDetailResponse.AssetDictionary[_userCard.CardDetailTextureAssetCode].GetMainAsset<Texture2D>();
                }
                if(cardViewModel != null) {
                    cardViewModel.AssetDictionary = roadDetailResponse.AssetDictionary;
                    cardViewModel.UserCard = _userCard;
                }

                // Candidate node IDs are computed once here, and onClickNode becomes the board's
                // tap handler.
                boardView.Initialize(_board, _userRoad, road.GetCandidateNodeIDs(), onClickNode, _userCard, _response.AssetDictionary);

                // The dictionary holds only the mini character asset, so Ready prepares just that
                // one motion.
                var    dict = new Dictionary<string, Asset>();
                dict.Add(_userCard.MiniCharacterAssetCode, _response.AssetDictionary[_userCard.MiniCharacterAssetCode]);
                characterView = AddView<MiniCharacterView>(MiniCharacterView.Prefab, LayerDepth.UILayerL4);
                characterView.SsMotionManager.gameObject.BelongToParentGameObject(this.gameObject);
                characterView.SsMotionManager.Ready( dict, ()=>{
                    characterView.SsMotionManager.Show(_userCard.MiniCharacterAssetCode, Vector3.zero);
                    characterView.PlayLoop(_userCard.MiniCharacterAssetCode, MiniCharacterView.MotionType.Wait);

                    GameObject  characterManager = characterView.SsMotionManager.GetBaseObject(_userCard.MiniCharacterAssetCode);
                    // Binds the character's base object to the miniCharacterPosition anchor so it
                    // follows that transform.
                    characterManager.AddComponent<TransformBinder>().Bind(miniCharacterPosition.gameObject);
                });

                // Completion waits for this preload and not for the mini character's Ready
                // callback, so the character may appear after the screen does.
                Service<PreloadAssetService>.SharedInstance.SwitchOnWillAppear(PreloadAssetCodeLists.Road, (Dictionary<string, Asset> _preloadAssetDictionary) => {
                    preloadAssetDictionary = _preloadAssetDictionary;

                    // エフェクト
                    releaseView.Initialize(preloadAssetDictionary[PreloadAssetCodes.AnimationRoadOpen]);

                    roadEffectAnimationAsset = new SsAnimationAsset();
                    roadEffectAnimationAsset.Initialize(SsAnimationAsset.AnimationPathes.RoadEffect);

                    // Completed is reported only here, once the release effect and the node effect
                    // asset are initialized.
                    completion.Invoke(ControllerTransitionStatus.Completed);
                }, completion);
            });
        },completion);
    }

    public override void onAppear()
    {
        boardView.Begin();

        // The tutorial runs only until the Road checkpoint is passed.
        if(!TutorialConductor.IsPassedCheckPoint(TutorialConductor.CheckPointType.Road))
        {
            // 会話画面のときに戻るを押せないように
            ClearTransitionHistory();

            // 選出したノードが1つ存在する前提
            var candidateNodeIDs = road.GetCandidateNodeIDs();
            // Index 0 assumes at least one candidate node exists; an empty list would throw here.
            RoadNodeView candidateNodeView = boardView.GetNodeView(candidateNodeIDs[0]);
            // Chain: show the popup, pass Road1, then show a tap guide on the candidate. Tapping
            // it closes the guide and opens that node's dialog as a user tap would.
            TutorialConductor.ViewPopupAsObservable(this, TutorialPopupTaskHolder.TaskType.Road1_1)
            .SelectMany(_ =>  TutorialConductor.PassTutorialAsObservable(TutorialConductor.TutorialType.Road1))
            .SelectMany(_ =>  TutorialConductor.ViewTapGuideAsObservable(candidateNodeView))
            .Subscribe(_view=>{
                _view.Close();
                onClickNode(candidateNodeView.Node.ID);
            });
        }
    }

    private void onClickNode(int nodeID)
    {
        RoadNodeDetail detail = road.GetNodeDetail(nodeID);

        var nodeView = boardView.GetNodeView(nodeID);
        var nodePos = nodeView.transform.position;
        // The node's world position, with z set to 0, is converted into ssMotionView's space; the
        // selection loop and the release effect both use this value.
        Vector3   localPosition = ssMotionView.transform.worldToLocalMatrix.MultiplyVector(new Vector3(nodePos.x, nodePos.y, 0));

        var dialog = PresentModalView<RoadNodeDialogView>(nodeDialogPrefab.gameObject, LayerDepth.UILayerL8);

        // The dialog calls this with the user's choice. Either release path ends in
        // updateResultAction with the server's result.
        System.Action<bool> onClickAction = (bool isUseCoin) =>
        {
            System.Action<RoadUpdateResult>  updateResultAction = (RoadUpdateResult result) =>
            {
                if(cardViewModel != null) {
                    cardViewModel.UserCard = result.userCard;
                }
                boardView.UpdateBoard(result);


                // An empty AlreadyUnlockedMessage means the node was just released. EVOLUTION
                // swaps card textures and STORY queues the story unlock, while a non-empty message
                // queues an info dialog instead.
                if(string.IsNullOrEmpty(result.userRoad.AlreadyUnlockedMessage)) {
                    switch(nodeView.Node.AttributeType) {
                    case RoadNode.AttributeTypeEnum.EVOLUTION:
                        // カードテクスチャ
                        Texture2D   afterTexture = null;
                        if(result.assetDictionary.ContainsKey(result.userCard.CardDetailTextureAssetCode)) {
                            afterTexture = result.assetDictionary[result.userCard.CardDetailTextureAssetCode].GetMainAsset<Texture2D>();
                        }
                        // For example, on the first evolution, "before" is the texture from
                        // loading and "after" is the new one; storing the new one makes it the
                        // "before" image next time.
                        releaseView.SetCardTextures(cardTexture, afterTexture);
                        cardTexture = afterTexture;
                        break;
                    case RoadNode.AttributeTypeEnum.STORY:
                        // Set before PlayReleaseEffect so the story unlock follows the effect;
                        // finishing the story leaves the screen through OnClickBack.
                        releaseView.onComplete = () => {
                            // ストーリー開放演出
                            Story   story = result.releasedContent.Story;
                            var storyReleaseView = PresentModalView<UnlockStoryView>(UnlockStoryView.Prefab, LayerDepth.ModalLayerL1);
                            storyReleaseView.SetMainStory(story.Chapter, story, false);
                            storyReleaseView.OnStoryComplete = () => {
                                this.OnClickBack();
                            };
                            storyReleaseView.PlayAnimation();
                        };
                        break;
                    }
                } else {
                    // 開放済みメッセージを表示
                    releaseView.onComplete = () => {
                        string closeText = AppLocalization.Dictionary.Info;
                        this.ShowDialogView(result.userRoad.AlreadyUnlockedMessage, closeText);
                    };
                }

                // 開放演出
                releaseView.PlayReleaseEffect(nodeView, localPosition);

                PlayReleaseAudio(nodeView.Node.AttributeType);

                // Closing the dialog triggers its close delegate, which destroys the looping
                // selection effect.
                dialog.Close();

                // During the tutorial, a release plays the second part of the sequence and then
                // switches to MyPageController.
                if(!TutorialConductor.IsPassedCheckPoint(TutorialConductor.CheckPointType.Road))
                {
                    TutorialConductor.PassTutorialAsObservable(TutorialConductor.TutorialType.Road2_2)
                    .SelectMany(_ => TutorialConductor.PlayTutorialAsObservable(TutorialConductor.TutorialType.Road2_1))
                    .SelectMany(_ => TutorialConductor.ViewPopupAsObservable(this, TutorialPopupTaskHolder.TaskType.Road1_2))
                    .SelectMany(_ => TutorialConductor.PlayTutorialAsObservable(TutorialConductor.TutorialType.Road2_2))
                    .Subscribe(_=>{
                        AppApplication.SwitchController<MyPageController>(null, true);
                    });
                }
            };

            if(isUseCoin) {
                road.CoinReleaseNode(nodeID, updateResultAction);
            } else {
                road.ReleaseNode(nodeID,updateResultAction);
            }
        };

        // This effect loops on the tapped node for as long as the dialog stays open.
        Script_SpriteStudio_Root    selectEffectRoot = this.roadEffectAnimationAsset.GetRootPrefab(AnimationRootPrefabName.SelectEffect);
        var selectedNodeAnimation = ssMotionView.PlayLoop(selectEffectRoot, localPosition);

        dialog.AddOnCloseDelegate((UILayerView view)=>{
            Destroy(selectedNodeAnimation);
        });
        dialog.Begin(detail, onClickAction);
    }

	public void onClickJewels()
	{
        // The jewel dialog receives the user's current coin count and the road's item map.
        var roadItemMap = road.GetRoadItemMap();

		var dialog = PresentModalView<RoadJewelDialogView>(jewelDialogPrefab.gameObject,LayerDepth.ModalLayerL3);
        dialog.Begin(Service<UserService>.SharedInstance.User.Coin, roadItemMap);
	}

    private void PlayReleaseAudio(RoadNode.AttributeTypeEnum attributeType)
    {
        // DANCE, VOCAL and PERF share the fill sound; EVOLUTION plays the loaded card's evolution
        // voice under this object's name; START is silent; any other type plays the appeal sound.
        switch(attributeType) {
        case RoadNode.AttributeTypeEnum.DANCE:
        case RoadNode.AttributeTypeEnum.VOCAL:
        case RoadNode.AttributeTypeEnum.PERF:
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.RoadFill);
            break;
        case RoadNode.AttributeTypeEnum.EVOLUTION:
            // 進化時ボイスを再生
            Service<AudioPlayService>.SharedInstance.PlayOnce(this.name, this.roadDetailResponse.UserCard.EvolutionVoiceAssetCode, AudioPlayService.AudioLayerType.Voice);
            break;
        case RoadNode.AttributeTypeEnum.START:
            break;
        default:
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Appeal);
            break;
        }
    }
}
