/*
 * Shows the outcome of a league battle. The unit, rival, battle process, assets and the server's
 * result response all arrive as controller parameters. onWillAppear switches in the pre-battle
 * preload list and sets the background before it completes. onAppear registers two back-key
 * actions, shows the win or lose label and the battle progress, and then chains modal notices for
 * received presents and for extra max cards count content, each only when the response has one.
 * The notices run through an action chain, and each step ends when its view is closed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DrefesLeagueBattleResultController : AppPrefabController
{
    [SerializeField]
    private UISprite winLabel;
    [SerializeField]
    private UISprite loseLabel;
    [SerializeField]
    private BattleProgressView battleProgressView;

    private Unit unit;
    private DrefesLeagueUser rivalDrefesLeagueUser;
    private BattleProcess battleProcess;
    private DrefesLeagueBattleResultResponse response;
    private Dictionary<string, Asset> assetDictionary;

    public static string PrefabDirPath
    {
        get { return "Prefabs/DrefesLeague"; }
    }

    public static string PrefabName
    {
        get { return "DrefesLeagueBattleResultController"; }
    }

    protected override string BGMAssetCode
    {
        get { return PreloadAssetCodes.BGMLiveBackstage; }
    }

    public override void onWillAppear(GameKit.ControllerParameter controllerParameter, Action<GameKit.IControllerTransitionStatus> completion)
    {
        // These five values are not fetched here: DrefesLeagueBattleExecuteController passes them
        // under the keys of ParameterKey.
        unit = controllerParameter.GetValue<Unit>(ParameterKey.Unit);
        rivalDrefesLeagueUser = controllerParameter.GetValue<DrefesLeagueUser>(ParameterKey.RivalDrefesLeagueUser);
        battleProcess = controllerParameter.GetValue<BattleProcess>(ParameterKey.BattleProcess);
        assetDictionary = controllerParameter.GetValue<Dictionary<string, Asset>>(ParameterKey.AssetDictionary);
        response = controllerParameter.GetValue<DrefesLeagueBattleResultResponse>(ParameterKey.BattleResultResponse);
        // The background texture is requested only inside the preload callback. Completion comes
        // after it is set, so the screen never appears without its background.
        GameKit.Service<PreloadAssetService>.SharedInstance.SwitchOnWillAppear(PreloadAssetCodeLists.BeforeBattle, new Action<Dictionary<string, Asset>>((Dictionary<string, Asset> preloadAssetMap) =>
        {
            GameKit.Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Background28, new Action<Asset>((Asset _asset) =>
            {
                SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());
                completion(GameKit.ControllerTransitionStatus.Completed);
            }));
        }), completion);
    }

    public override void onAppear()
    {
        ClearTransitionHistory();
        // Two back-key actions are added: the first leads to the league top, the second to the
        // rivals list for response.DrefesLeague.Id.
        GameKit.Service<BackKeyService>.SharedInstance.AddControllerType(new Action(() =>
        {
            AppApplication.SwitchController<DrefesLeagueTopController>();
        }));
        GameKit.Service<BackKeyService>.SharedInstance.AddControllerType(new Action(() =>
        {
            AppApplication.SwitchController<DrefesLeagueRivalsController>(new GameKit.ControllerParameter()
            {
                { DrefesLeagueRivalsController.ParameterKey.DrefesLeagueId, response.DrefesLeague.Id }
            });
        }));
        // Both labels depend on the same IsWin call, so exactly one of them is active.
        winLabel.gameObject.SetActive(battleProcess.IsWin());
        loseLabel.gameObject.SetActive(!battleProcess.IsWin());
        battleProgressView.Initialize(battleProcess, assetDictionary, true);

        // The chain is attached to this controller's gameObject. Each step hands its _completion
        // to the close delegate of its modal view, so a step ends only when the player closes that
        // view.
        GameKit.ActionChainManager actionChain = GameKit.ActionChainManager.Create(base.gameObject);
        // With zero received presents, no presents notice is added.
        if (response.ReceivedPresents.Count > 0)
        {
            actionChain.Add(new Action<Action>((Action _completion) =>
            {
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Open);
                PresentListNoticeView presentListNoticeView = this.PresentModalView<PresentListNoticeView>(PresentListNoticeView.Prefab, LayerDefine.LayerDepth.ModalLayerL1, false, true);
                presentListNoticeView.Initialize(AppLocalization.Dictionary.DrefesLeagueReceivedPresentsTitle, response.ReceivedPresents, assetDictionary, true);
                presentListNoticeView.AddOnCloseDelegate(new UILayerView.CloseDelegate((UILayerView _layer) =>
                {
                    _completion();
                }));
            }));
        }
        // This step is added only when the response carries content; with neither notice, the
        // chain is executed with no steps.
        if (response.ReceivedExtraMaxCardsCountContent != null)
        {
            actionChain.Add(new Action<Action>((Action _completion) =>
            {
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Open);
                DrefesLeagueBonusExtraMaxCardsCountView extraMaxCardsCountView = this.PresentModalView<DrefesLeagueBonusExtraMaxCardsCountView>(DrefesLeagueBonusExtraMaxCardsCountView.Prefab, LayerDefine.LayerDepth.ModalLayerL1, false, true);
                extraMaxCardsCountView.Initialize(response.ReceivedExtraMaxCardsCountContent);
                extraMaxCardsCountView.AddOnCloseDelegate(new UILayerView.CloseDelegate((UILayerView _layer) =>
                {
                    _completion();
                }));
            }));
        }
        // Execute is called only after all conditional steps have been added, so their order is
        // presents first, then extra max cards.
        actionChain.Execute();
    }

    public void OnClickOkButton()
    {
        // OK does the same as the base class back handling.
        OnClickBack();
    }

    /// <summary>
    /// Keys filled by DrefesLeagueBattleExecuteController when it switches here.
    /// </summary>
    public class ParameterKey
    {
        public static readonly string Unit = "Unit";
        public static readonly string RivalDrefesLeagueUser = "RivalDrefesLeagueUser";
        public static readonly string BattleProcess = "BattleProcess";
        public static readonly string AssetDictionary = "AssetDictionary";
        public static readonly string BattleResultResponse = "BattleResultResponse";
    }
}
