/*
 * Shows the outcome of a finished event battle using the state that
 * DrefesEventBattleExecuteController passes in, without making a new server request. onWillAppear
 * only copies those parameters and completes at once. onAppear registers three back-key targets,
 * shows the win or lose sprite, and fills the progress and grade views. If the result included
 * presents, it queues a present notice in an action chain. The OK button takes the same path as
 * the back action.
 */
using System.Collections.Generic;
using UnityEngine;

public class DrefesEventBattleResultController : AppPrefabController
{
    #region Class

    /// <summary>
    /// These keys must match those used by DrefesEventBattleExecuteController when it builds the
    /// parameter bundle.
    /// </summary>
    public class ParameterKey
    {
        public static readonly string Unit = "Unit";
        public static readonly string RivalDrefesEventUser = "RivalDrefesEventUser";
        public static readonly string BattleProcess = "BattleProcess";
        public static readonly string AssetDictionary = "AssetDictionary";
        public static readonly string BattleResultResponse = "BattleResultResponse";
    }

    #endregion

    #region UI
    [SerializeField] UISprite winLabel;
    [SerializeField] UISprite loseLabel;
    [SerializeField] BattleProgressView battleProgressView;
    [SerializeField] DrefesEventGradeViewModel drefesEventGradeViewModel;
    #endregion

    #region Variable
    Unit unit;

    DrefesEventUser rivalDrefesEventUser;

    BattleProcess battleProcess;

    /// <summary>
    /// The server's result response from the battle screen. onAppear reads its DrefesEvent.Id, the
    /// user's grade, ReceivedPresents and its own AssetDictionary from it.
    /// </summary>
    DrefesEventBattleResultResponse response;

    Dictionary<string, Asset> assetDictionary;
    #endregion

    #region Property
    public static string PrefabDirPath
    {
        get
        {
            return "Prefabs/DrefesEvent";
        }
    }

    public static string PrefabName
    {
        get
        {
            return "DrefesEventBattleResultController";
        }
    }

    protected override string BGMAssetCode
    {
        get { return PreloadAssetCodes.BGMDrefes; }
    }

    #endregion

    #region Controller Life Cycle
    /// <summary>
    /// The controller makes no server call, so completion is invoked synchronously after the five
    /// values are read.
    /// </summary>
    public override void onWillAppear(GameKit.ControllerParameter controllerParameter, System.Action<GameKit.IControllerTransitionStatus> completion)
    {
        unit = controllerParameter.GetValue<Unit>(ParameterKey.Unit);
        rivalDrefesEventUser = controllerParameter.GetValue<DrefesEventUser>(ParameterKey.RivalDrefesEventUser);
        battleProcess = controllerParameter.GetValue<BattleProcess>(ParameterKey.BattleProcess);
        assetDictionary = controllerParameter.GetValue<Dictionary<string, Asset>>(ParameterKey.AssetDictionary);
        response = controllerParameter.GetValue<DrefesEventBattleResultResponse>(ParameterKey.BattleResultResponse);
        completion(GameKit.ControllerTransitionStatus.Completed);
    }

    public override void onAppear()
    {
        ClearTransitionHistory();

        // Back-key targets are registered in this order: league top, event detail, then rivals.
        // The last two take the event id from the stored response.
        GameKit.Service<BackKeyService>.SharedInstance.AddControllerType(() =>
        {
            AppApplication.SwitchController<DrefesLeagueTopController>();
        });

        GameKit.Service<BackKeyService>.SharedInstance.AddControllerType(() =>
        {
            AppApplication.SwitchController<DrefesEventDetailController>(new GameKit.ControllerParameter()
            {
                { DrefesEventDetailController.ParameterKey.DrefesEventId, response.DrefesEvent.Id }
            });
        });

        GameKit.Service<BackKeyService>.SharedInstance.AddControllerType(() =>
        {
            AppApplication.SwitchController<DrefesEventRivalsController>(new GameKit.ControllerParameter()
            {
                { DrefesEventRivalsController.ParameterKey.DrefesEventId, response.DrefesEvent.Id }
            });
        });

        // Both lines use the same IsWin() value, so exactly one of the two sprites is active.
        winLabel.gameObject.SetActive(battleProcess.IsWin());
        loseLabel.gameObject.SetActive(!battleProcess.IsWin());
        // The progress view uses the asset dictionary passed on from the battle screen, while the
        // grade view below uses the result response's own dictionary.
        battleProgressView.Initialize(battleProcess, assetDictionary, true);

        drefesEventGradeViewModel.BindEntityToView(response.AssetDictionary, response.DrefesEventUser.DrefesEventGrade);

        GameKit.ActionChainManager actionChainManager = GameKit.ActionChainManager.Create(this.gameObject);
        // The notice step is added only for a non-empty present list. With no presents, Execute
        // runs an empty chain.
        if (response.ReceivedPresents.Count > 0)
        {
            actionChainManager.Add((_completion) =>
            {
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Open);
                PresentListNoticeView presentNoticeview = PresentModalView<PresentListNoticeView>(PresentListNoticeView.Prefab,
                                                                                                  LayerDefine.LayerDepth.ModalLayerL1, false, true);
                presentNoticeview.Initialize(AppLocalization.Dictionary.DrefesLeagueReceivedPresentsTitle, response.ReceivedPresents, assetDictionary, true);

                // The chain step completes only when the modal closes, so the chain waits until
                // the user dismisses the notice.
                presentNoticeview.AddOnCloseDelegate((_layer) => { _completion(); });
            });
        }
        actionChainManager.Execute();
    }
    #endregion

    #region Public Function
    public void OnClickOkButton()
    {
        OnClickBack();
    }
    #endregion
}
