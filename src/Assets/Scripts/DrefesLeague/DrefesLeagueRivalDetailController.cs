/*
 * Confirm screen shown before a league battle against one chosen rival. onWillAppear takes the
 * rivals response and the rival user from the parameters, sets the background, adds a mini
 * character view and loads both leaders' mini character assets into its motion manager, then
 * completes. onAppear binds both units, places each leader figure above its unit view in a waiting
 * loop, and fills the footer and the free-battle or Lp message. The battle button either opens the
 * Lp recovery item dialog or switches to DrefesLeagueBattleExecuteController with the league id
 * and rival user id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DrefesLeagueRivalDetailController : AppPrefabController
{
    [SerializeField]
    private UnitViewModel myUnitViewModel;
    [SerializeField]
    private UnitViewModel rivalUnitViewModel;
    [SerializeField]
    private UIButton battleButton;
    [SerializeField]
    private UILabel useLpMessage;
    [SerializeField]
    private DrefesFreeBattleCountView freeBattleCountView;

    private DrefesLeagueRivalsResponse response;
    private DrefesLeagueUser rivalDrefesLeagueUser;
    /// <summary>
    /// Created in onWillAppear and used in onAppear, so onAppear relies on the load having
    /// completed first.
    /// </summary>
    private MiniCharacterView characterView;
    private SsAnimationAsset liveSpeakerAnimationAsset;

    /// <summary>
    /// Each figure sits 60 units above its unit view and is drawn at 0.65 scale in x and y.
    /// </summary>
    private static readonly Vector3 characterPositionDiff = new Vector3(0f, 60f, 0f);
    private static readonly Vector3 characterScale = new Vector3(0.65f, 0.65f, 1f);
    /// <summary>
    /// These keys link the assets given to Ready with the later Show and PlayLoop calls, so all
    /// three must use the same strings.
    /// </summary>
    private static readonly string myUnitLeaderCardKey = "MyLeader";
    private static readonly string rivalUnitLeaderCardKey = "RivalLeader";

    public static string PrefabDirPath
    {
        get { return "Prefabs/DrefesLeague"; }
    }

    public static string PrefabName
    {
        get { return "DrefesLeagueRivalDetailController"; }
    }

    protected override string BGMAssetCode
    {
        get { return PreloadAssetCodes.BGMLiveBackstage; }
    }

    public override void onWillAppear(GameKit.ControllerParameter controllerParameter, Action<GameKit.IControllerTransitionStatus> completion)
    {
        response = controllerParameter.GetValue<DrefesLeagueRivalsResponse>(ParameterKey.DrefesLeagueRivalsResponse);
        rivalDrefesLeagueUser = controllerParameter.GetValue<DrefesLeagueUser>(ParameterKey.RivalDrefesLeagueUser);
        GameKit.Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Background28, new Action<Asset>((Asset _asset) =>
        {
            SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());
            characterView = this.AddView<MiniCharacterView>(MiniCharacterView.Prefab, LayerDefine.LayerDepth.GameLayerL5);
            // Only the rival's mini character asset goes through the extension lookup and
            // LazyLoad. The player's own leader asset is read directly from the dictionary below.
            Asset rivalMiniCharacterAsset = AssetDictionaryExtensions.Asset(response.AssetDictionary, rivalDrefesLeagueUser.Unit.LeaderUserCard.MiniCharacterAssetCode);
            rivalMiniCharacterAsset.LazyLoad(new Action(() =>
            {
                Dictionary<string, Asset> characterAssets = new Dictionary<string, Asset>();
                characterAssets.Add(myUnitLeaderCardKey, response.AssetDictionary[response.Unit.LeaderUserCard.MiniCharacterAssetCode]);
                characterAssets.Add(rivalUnitLeaderCardKey, rivalMiniCharacterAsset);
                // Completion waits until the motion manager is ready with both keyed assets, so
                // the Show calls in onAppear find them.
                characterView.SsMotionManager.Ready(characterAssets, new Action(() =>
                {
                    completion(GameKit.ControllerTransitionStatus.Completed);
                }));
            }));
        }));
    }

    public override void onAppear()
    {
        myUnitViewModel.BindEntityToView(response.AssetDictionary, response.Unit);
        rivalUnitViewModel.BindEntityToView(response.AssetDictionary, rivalDrefesLeagueUser.Unit);
        // The position is the unit view's local position plus the offset; a view at (100, -20, 0)
        // puts the figure at (100, 40, 0).
        characterView.SsMotionManager.Show(myUnitLeaderCardKey, myUnitViewModel.transform.localPosition + characterPositionDiff, characterScale);
        characterView.SsMotionManager.Show(rivalUnitLeaderCardKey, rivalUnitViewModel.transform.localPosition + characterPositionDiff, characterScale);
        characterView.PlayLoop(myUnitLeaderCardKey, MiniCharacterView.MotionType.Wait, 1, 0);
        characterView.PlayLoop(rivalUnitLeaderCardKey, MiniCharacterView.MotionType.Wait, 1, 0);

        // A new speaker animation asset is created each time the screen appears.
        liveSpeakerAnimationAsset = new SsAnimationAsset();
        liveSpeakerAnimationAsset.Initialize(SsAnimationAsset.AnimationPathes.LiveSpeaker);
        LiveFooterView footerView = this.AddView<LiveFooterView>(LiveFooterView.Prefab, LayerDefine.LayerDepth.UILayerL9);
        footerView.Initialize(liveSpeakerAnimationAsset, true);
        // The rival's name is inserted into the localized confirm format.
        GameKit.UIUtil.TrySetText(footerView.MessageLabel, string.Format(AppLocalization.Dictionary.DrefesConfirmMessageFormat, rivalDrefesLeagueUser.Name));

        // With a free battle count above zero, the count view and the free message are shown; at
        // zero or below, the count view is hidden and the Lp message is shown.
        if (response.RemainingFreeBattleCount > 0)
        {
            GameKit.UIUtil.TrySetActive(freeBattleCountView, true);
            freeBattleCountView.Initialize(response.RemainingFreeBattleCount);
            GameKit.UIUtil.TrySetText(useLpMessage, AppLocalization.Dictionary.DrefesLeagueRivalDetailFreeLpMessage);
        }
        else
        {
            GameKit.UIUtil.TrySetActive(freeBattleCountView, false);
            GameKit.UIUtil.TrySetText(useLpMessage, AppLocalization.Dictionary.DrefesLeagueRivalDetailUseLpMessage);
        }
    }

    public void OnClickBattleExecuteButton()
    {
        // The Lp check applies only when no free battles remain and a user is loaded. With a free
        // count of 0 and Lp of 0, the item list is requested and Lp recovery items are offered;
        // with a free count of 2, or no loaded user, the battle starts.
        if (response.RemainingFreeBattleCount == 0 && GameKit.Service<UserService>.SharedInstance.User != null && GameKit.Service<UserService>.SharedInstance.User.ComputeCurrentLp() < 1)
        {
            ItemListRequest request = new ItemListRequest();
            CommunicateServer(request, new Action<ServerResponse>((ServerResponse _response) =>
            {
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Alert);
                ItemDialogView itemDialogView = this.PresentModalView<ItemDialogView>(ItemDialogView.Prefab, true, true);
                // The dialog is limited to items of the Lp recovery type and gets the pre-live
                // title.
                itemDialogView.Initialize((_response as ItemListResponse).UserItems, Item.RecoverType.Lp);
                itemDialogView.Title.text = AppLocalization.Dictionary.LPRecoverConfirmTitleBeforeLive;
            }));
        }
        else
        {
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Confirm);
            UserCard leaderUserCard = response.Unit.LeaderUserCard;
            // The leader voice plays only when the unit has a leader card; the switch happens
            // either way.
            if (leaderUserCard != null)
            {
                GameKit.Service<AudioPlayService>.SharedInstance.PlayOnce(base.name, leaderUserCard.LiveStartVoiceAssetCode, AudioPlayService.AudioLayerType.Voice, true, 1f, 0f);
            }
            // Only ids are passed, and the execute controller asks the server for the battle
            // itself using them.
            AppApplication.SwitchController<DrefesLeagueBattleExecuteController>(new GameKit.ControllerParameter()
            {
                { DrefesLeagueBattleExecuteController.ParameterKey.DrefesLeagueId, response.DrefesLeague.Id },
                { DrefesLeagueBattleExecuteController.ParameterKey.RivalUserId, rivalDrefesLeagueUser.UserId }
            }, true);
        }
    }

    public class ParameterKey
    {
        public static readonly string DrefesLeagueRivalsResponse = "DrefesLeagueRivalsResponse";
        public static readonly string RivalDrefesLeagueUser = "RivalDrefesLeagueUser";
    }
}
