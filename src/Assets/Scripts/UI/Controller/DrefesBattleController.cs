/*
 * Runs a battle against a chosen rival. onWillAppear sends the battle execute request for the
 * drefes ID and rival user ID and builds a BattleProcess from the response. It then preloads the
 * battle assets and initializes the scene manager before reporting completion. onAppear starts the
 * battle with the tap listener hidden. When the scene manager reports the end, the listener is
 * shown, and SendFinishRequest passes the battle state on to the result screen.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

public class DrefesBattleController : AppPrefabController
{
    public class ParameterKey
    {
        public static readonly string DrefesId = "DrefesId";
        public static readonly string RivalUserId = "RivalUserId";
    }

    public static string PrefabDirPath { get { return "Prefabs/DrefesBattle"; } }
    public static string PrefabName { get { return "DrefesBattleController"; } }
    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMLive; } }

    [SerializeField] private BattleSceneManager sceneManager;
    [SerializeField] private GameObject tapEventListener;

    private int drefesId;
    private Unit unit;
    private User rivalUser;
    private Unit rivalUnit;
    private BattleProcess battleProcess;
    private Dictionary<string, Asset> assetDictionary;

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        drefesId = controllerParameter.GetValue<int>(ParameterKey.DrefesId);
        string rivalUserId = controllerParameter.GetValue<string>(ParameterKey.RivalUserId);
        var request = new BattleExecuteRequest(drefesId, rivalUserId);
        CommunicateServerOnWillAppear(request, (_response) => {
            BattleExecuteResponse response = _response as BattleExecuteResponse;
            assetDictionary = response.AssetDictionary;
            unit = response.Unit;
            rivalUser = response.RivalUser;
            rivalUnit = response.RivalUnit;
            // The rival user's name, both units with their names, the rival card indexes and the
            // advantage idol types go into one BattleProcess, which SendFinishRequest later asks
            // whether the battle has ended.
            battleProcess = new BattleProcess(response.RivalUser.Name,
                    response.Unit, response.Unit.Name, response.RivalUnit, response.RivalUnit.Name,
                    response.RivalUserCardsIndexes, response.AdvantageIdolTypes);
            // Completion is reported only inside this nested callback, so the transition waits for
            // both the server reply and the preload; a failure in either step goes to the same
            // completion.
            Service<PreloadAssetService>.SharedInstance.SwitchOnWillAppear(PreloadAssetCodeLists.Battle, (_assets) =>
            {
                var animationAsset = new SsAnimationAsset();
                animationAsset.Initialize(_assets[PreloadAssetCodes.AnimationBattle]);
                sceneManager.Initialize(battleProcess, null, response.AssetDictionary, animationAsset);
                completion(ControllerTransitionStatus.Completed);
            }, completion);
        }, completion);
    }

    public override void onAppear()
    {
        ClearTransitionHistory();
        tapEventListener.SetActive(false);
        // The finish callback is assigned before StartBattle runs, so it is in place for the whole
        // battle.
        sceneManager.OnFinishBatle = OnFinishBattle;
        sceneManager.StartBattle();
    }

    #region EventAction
    public void OnClickSkipButton()
    {
    }

    public void OnFinishBattle()
    {
        tapEventListener.SetActive(true);
    }

    public void SendFinishRequest()
    {
        // Nothing happens until the battle process reports that the battle has ended.
        if (battleProcess.IsBattleEnded()) {
            var parameter = new ControllerParameter();
            parameter.Add(DrefesResultController.ParameterKey.DrefesId, drefesId);
            parameter.Add(DrefesResultController.ParameterKey.AssetDictionary, assetDictionary);
            parameter.Add(DrefesResultController.ParameterKey.BattleProcess, battleProcess);
            parameter.Add(DrefesResultController.ParameterKey.Unit, unit);
            parameter.Add(DrefesResultController.ParameterKey.RivalUnit, rivalUnit);
            parameter.Add(DrefesResultController.ParameterKey.RivalUser, rivalUser);
            // Everything the result screen needs, including the assets and the battle process,
            // travels in the parameter; once the switch callback runs, the scene manager's result
            // view is closed.
            AppApplication.SwitchController<DrefesResultController>(parameter, (controller) => {
                sceneManager.CloseResultView();
            }, true, Loading.LoadingViewType.Normal);
        }
    }
    #endregion
}
