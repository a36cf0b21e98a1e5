/*
 * Runs one event battle against a chosen rival, then reports its result to the server and moves to
 * the result screen. Before the screen appears, onWillAppear asks the server for both sides' data,
 * builds a BattleProcess, preloads the battle assets and initializes sceneManager with that state.
 * Start begins the battle. When sceneManager calls back through OnFinishBatle, a single tap sends
 * the wins count and shows the result view. Closing that view fades the screen to black and
 * switches to DrefesEventBattleResultController, passing along the same BattleProcess, unit, rival
 * and responses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DrefesEventBattleExecuteController : AppPrefabController
{
    #region Class

    /// <summary>
    /// The caller stores the event id under DrefesEventId as an int and the rival's id under
    /// RivalUserId as a string, and onWillAppear reads them back with those types.
    /// </summary>
    public class ParameterKey
    {
        public static readonly string DrefesEventId = "DrefesEventId";
        public static readonly string RivalUserId = "RivalUserId";
    }

    #endregion

    #region UI
    [SerializeField] BattleSceneManager sceneManager;
    [SerializeField] TouchEventListener touchEventListener;
    [SerializeField] GameObject screenEffectBase;
    #endregion

    #region Variable
    /// <summary>
    /// Kept from the parameters so that OnTouchScreen can send the same event id with the result
    /// request.
    /// </summary>
    int drefesEventId;

    Unit unit;

    DrefesEventUser drefesEventUser;

    DrefesEventUser rivalDrefesEventUser;

    /// <summary>
    /// Shared with sceneManager during the battle. Its WinsCount is sent to the server, its IsWin()
    /// chooses the result view's outcome, and the same instance is handed to the result controller.
    /// </summary>
    BattleProcess battleProcess;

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
            return "DrefesEventBattleExecuteController";
        }
    }

    protected override string BGMAssetCode
    {
        get { return PreloadAssetCodes.BGMDrefes; }
    }

    #endregion

    #region Controller Life Cycle

    /// <summary>
    /// Completion is reported in two nested asynchronous steps: first the server request, then the
    /// preload switch. Completed is invoked only at the end of the inner callback, after
    /// sceneManager is initialized. completion is also passed to both calls, so either of them can
    /// end the transition on its own.
    /// </summary>
    public override void onWillAppear(GameKit.ControllerParameter controllerParameter, Action<GameKit.IControllerTransitionStatus> completion)
    {
        drefesEventId = controllerParameter.GetValue<int>(ParameterKey.DrefesEventId);
        string rivalUserId = controllerParameter.GetValue<string>(ParameterKey.RivalUserId);
        var request = new DrefesEventBattleExecuteRequest(drefesEventId, rivalUserId);
        CommunicateServerOnWillAppear(request, _response =>
        {
            DrefesEventBattleExecuteResponse response = _response as DrefesEventBattleExecuteResponse;
            assetDictionary = response.AssetDictionary;
            unit = response.Unit;
            drefesEventUser = response.DrefesEventUser;
            rivalDrefesEventUser = response.RivalDrefesEventUser;
            // The first argument is the rival's name. The player's side gets response.Unit and its
            // name, and the rival's side gets the rival's unit and its name. The final flag is
            // passed as true.
            battleProcess = new BattleProcess(response.RivalDrefesEventUser.Name, 
                                              response.Unit, 
                                              response.Unit.Name, 
                                              response.RivalDrefesEventUser.Unit, 
                                              response.RivalDrefesEventUser.Unit.Name, 
                                              response.RivalUserCardsIndexes, 
                                              response.AdvantageIdolTypes, true);
            GameKit.Service<PreloadAssetService>.SharedInstance.SwitchOnWillAppear(PreloadAssetCodeLists.Battle, _assets =>
            {
                // The battle animation asset must be built from the preloaded AnimationBattle
                // entry before sceneManager.Initialize, which takes it as its last argument.
                SsAnimationAsset asset = new SsAnimationAsset();
                asset.Initialize(_assets[PreloadAssetCodes.AnimationBattle]);
                sceneManager.Initialize(battleProcess, drefesEventUser.DrefesEventGrade, response.AssetDictionary, asset);
                completion.Invoke(GameKit.ControllerTransitionStatus.Completed);
            }, completion);
        }, completion);
    }

    public override void onAppear()
    {
        ClearTransitionHistory();

        // The touch listener stays off while the battle runs, so a tap cannot start the result
        // request until OnFinishBattle turns it back on.
        GameKit.UIUtil.TrySetActive(touchEventListener, false);
        sceneManager.OnFinishBatle = OnFinishBattle;
    }

    public override void OnDisappear()
    {
        CommonAudioPlayer.StopSE();
    }

    public override void PlayBGM()
    {
        CommonAudioPlayer.StopBGM();
        CommonAudioPlayer.PlayBGM(BGMAssetCode, 1f, true);
    }

    #endregion

    #region Private Function

    /// <summary>
    /// Unity calls Start on the component, and the battle begins there with a null argument.
    /// </summary>
    void Start()
    {
        sceneManager.StartBattle(null);
    }

    #endregion

    #region Public Function

    /// <summary>
    /// Turns the listener back on with a one-shot handler. onClick is cleared before OnTouchScreen
    /// runs, so a second tap while the request is pending does not send another result request.
    /// </summary>
    public void OnFinishBattle()
    {
        GameKit.UIUtil.TrySetActive(touchEventListener, true);
        touchEventListener.onClick = (go, vector) =>
        {
            touchEventListener.onClick = null;
            OnTouchScreen();
        };
    }

    #endregion

    #region Function

    /// <summary>
    /// Shows a black cover at ModalLayerL2 and fades it in over 0.5 seconds. completion runs only
    /// after the fade ends, so the controller switch happens behind a covered screen.
    /// </summary>
    void PrepareTransition(System.Action completion)
    {
        BlackCoverView blackCoverView = PresentModalView<BlackCoverView>(BlackCoverView.Prefab, LayerDefine.LayerDepth.ModalLayerL2);
        blackCoverView.FadeIn(0.5f, () => { completion(); });
    }

    void OnTouchScreen()
    {
        // The result request carries the event id, the rival's user id and the number of wins
        // counted by the local battle process.
        DrefesEventBattleResultRequest request = new DrefesEventBattleResultRequest(drefesEventId, rivalDrefesEventUser.UserId, battleProcess.WinsCount);
        CommunicateServer(request, Loading.LoadingViewType.Mini, _response =>
         {
             DrefesEventBattleResultResponse response = _response as DrefesEventBattleResultResponse;
             DrefesEventBattleResultView view = AddView<DrefesEventBattleResultView>(DrefesEventBattleResultView.Prefab, LayerDefine.LayerDepth.SecondUILayerL7);
             // Win or loss comes from the local BattleProcess, while the point and matching score
             // come from the server's response.
             view.Initialize(battleProcess.IsWin(), 
                             response.GotPoint, 
                             response.GotMatchingScore, 
                             screenEffectBase, () =>
                             {
                                 PrepareTransition(() =>
                                 {
                                     // The keys must match
                                     // DrefesEventBattleResultController.ParameterKey.
                                     // IsKeepStoppedAudioAssets is set to true through
                                     // AppPrefabController's own key.
                                     var controllerParameter = new GameKit.ControllerParameter() 
                                     {
                                         { DrefesEventBattleResultController.ParameterKey.AssetDictionary,        assetDictionary },
                                         { DrefesEventBattleResultController.ParameterKey.BattleProcess,          battleProcess },
                                         { DrefesEventBattleResultController.ParameterKey.Unit,                   unit },
                                         { DrefesEventBattleResultController.ParameterKey.RivalDrefesEventUser,   rivalDrefesEventUser },
                                         { DrefesEventBattleResultController.ParameterKey.BattleResultResponse,   response },
                                         { AppPrefabController.ParameterKey.IsKeepStoppedAudioAssets, true }
                                     };
                                     AppApplication.SwitchController<DrefesEventBattleResultController>(controllerParameter, true);
                                 });
                            });
         }, true);
    }

    #endregion
}
