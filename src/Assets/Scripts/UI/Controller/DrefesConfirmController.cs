/*
 * Confirmation screen shown before a battle. onWillAppear fetches both units and the rival user
 * for the drefes and rival IDs, preloads the pre-battle assets and sets the background. It then
 * readies a mini character view with both leaders' animations and reports completion only when
 * that view is ready. onAppear binds both units and the rival view, places the two leaders above
 * their unit views in a looping wait motion, and adds a footer naming the rival. The battle button
 * either offers LP recovery items or moves to the battle screen with the same IDs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class DrefesConfirmController : AppPrefabController
{
    public class ParameterKey
    {
        public static readonly string RivalUserId = "RivalUserId";
        public static readonly string DrefesId = "DrefesId";
    }

    /// <summary>
    /// Leaders stand 60 units above their unit view and are drawn at 65 percent scale in x and y.
    /// </summary>
    private static readonly Vector3 characterPositionDiff = new Vector3(0f, 60f, 0f);
    private static readonly Vector3 characterScale = new Vector3(.65f, .65f, 1f);
    /// <summary>
    /// These keys name the two leaders' animations in the motion manager; Show and PlayLoop in
    /// onAppear must use the same strings that were given to Ready.
    /// </summary>
    private static readonly string myUnitLeaderCardKey = "MyLeader";
    private static readonly string rivalUnitLeaderCardKey = "RivalLeader";

    public static string PrefabDirPath { get { return "Prefabs/Drefes"; } }
    public static string PrefabName { get { return "DrefesConfirmController"; } }
    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMLiveBackstage; } }

    [SerializeField] private UnitViewModel myUnitViewModel;
    [SerializeField] private UnitViewModel rivalUnitViewModel;
    [SerializeField] private DrefesRivalView drefesRivalView;
    [SerializeField] private SsAnimationAsset liveSpeakerAnimationAsset;
    [SerializeField] private UIButton battleButton;

    private int drefesId;
    private string rivalUserId;
    private Dictionary<string, Asset> assetMap;
    private Unit myUnit;
    private Unit rivalUnit;
    private User rivalUser;
    private MiniCharacterView characterView;

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        drefesId = controllerParameter.GetValue<int>(ParameterKey.DrefesId);
        rivalUserId = controllerParameter.GetValue<string>(ParameterKey.RivalUserId);
        var request = new BattleConfirmRequest(drefesId, rivalUserId);
        CommunicateServerOnWillAppear(request, (_response) => {
            var response = _response as BattleConfirmResponse;
            myUnit = response.Unit;
            rivalUnit = response.RivalUnit;
            assetMap = response.AssetDictionary;
            rivalUser = response.RivalUser;
            Service<PreloadAssetService>.SharedInstance.SwitchOnWillAppear(PreloadAssetCodeLists.BeforeBattle, (preloadAssetMap) => {
                Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Background28, (_asset) => {
                    SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());
                    // Each leader's mini character asset is looked up in the response assets by
                    // its card's asset code, so both codes must be present or the dictionary
                    // indexer throws.
                    var characterDictionary = new Dictionary<string, Asset>() {
                        { myUnitLeaderCardKey, response.AssetDictionary[myUnit.LeaderUserCard.MiniCharacterAssetCode] },
                        { rivalUnitLeaderCardKey, response.AssetDictionary[rivalUnit.LeaderUserCard.MiniCharacterAssetCode] },
                    };
                    // The view is added here, before onAppear, because onAppear calls Show and
                    // PlayLoop on it.
                    characterView = this.AddView<MiniCharacterView>(MiniCharacterView.Prefab, LayerDefine.LayerDepth.GameLayerL5);
                    characterView.SsMotionManager.Ready(characterDictionary, () => {
                        completion(ControllerTransitionStatus.Completed);
                    });
                });
            }, completion);

        }, completion);
    }

    public override void onAppear()
    {
        myUnitViewModel.BindEntityToView(assetMap, myUnit);
        rivalUnitViewModel.BindEntityToView(assetMap, rivalUnit);
        drefesRivalView.SetRivalUser(rivalUser, assetMap);
        // For example, a unit view at local position (-200, -40, 0) places its leader at (-200,
        // 20, 0).
        characterView.SsMotionManager.Show(myUnitLeaderCardKey, myUnitViewModel.transform.localPosition + characterPositionDiff, characterScale);
        characterView.SsMotionManager.Show(rivalUnitLeaderCardKey, rivalUnitViewModel.transform.localPosition + characterPositionDiff, characterScale);
        characterView.PlayLoop(myUnitLeaderCardKey, MiniCharacterView.MotionType.Wait);
        characterView.PlayLoop(rivalUnitLeaderCardKey, MiniCharacterView.MotionType.Wait);

        liveSpeakerAnimationAsset.Initialize(SsAnimationAsset.AnimationPathes.LiveSpeaker);
        var footerView = this.AddView<LiveFooterView>(LiveFooterView.Prefab, LayerDefine.LayerDepth.UILayerL9);
        footerView.Initialize(liveSpeakerAnimationAsset);
        footerView.MessageLabel.text = string.Format(AppLocalization.Dictionary.DrefesConfirmMessageFormat, rivalUser.Name);
    }

    public override void OnDisappear()
    {
    }

    #region EventAction
    public void OnClickMenuButton()
    {
    }

    public void OnClickBattleExecuteButton()
    {
        User user = Service<UserService>.SharedInstance.User;
        // LP below 1 blocks the battle and opens the item dialog instead; when no user is loaded,
        // the check is skipped and the battle starts.
        if (user != null && user.ComputeCurrentLp() < 1) {
            var request = new ItemListRequest();
            // The item request and the dialog go through the parent controller, and the dialog is
            // given the user's items together with the LP recover type.
            this.ParentController().CommunicateServer(request, (_response) => {
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Alert);
                var dialogView = this.ParentController().PresentModalView<ItemDialogView>(ItemDialogView.Prefab, true);
                dialogView.Initialize((_response as ItemListResponse).UserItems, Item.RecoverType.Lp);
                dialogView.Title.text = AppLocalization.Dictionary.LPRecoverConfirmTitleBeforeLive;
            });
        } else {
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Confirm);
            var parameter = new ControllerParameter();
            // The same drefes and rival IDs this screen received are forwarded unchanged to the
            // battle screen.
            parameter.Add(DrefesBattleController.ParameterKey.DrefesId, drefesId);
            parameter.Add(DrefesBattleController.ParameterKey.RivalUserId, rivalUserId);
            AppApplication.SwitchController<DrefesBattleController>(parameter);
        }
    }
    #endregion
}
