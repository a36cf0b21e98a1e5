/*
 * Runs one league battle against a chosen rival and then reports its result. onWillAppear asks the
 * server for the battle using the league id and rival user id, keeps the response's unit, users
 * and assets in fields, and builds a BattleProcess from them. It then switches in the battle
 * preload list and initializes sceneManager, and only after that does it complete the transition.
 * Start begins the battle, and sceneManager calls back OnFinishBattle when it ends. The first tap
 * after that posts the result, shows the result view, and on its close fades to black and switches
 * to DrefesLeagueBattleResultController with the stored state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DrefesLeagueBattleExecuteController : AppPrefabController
{
    [SerializeField]
    private BattleSceneManager sceneManager;
    [SerializeField]
    private TouchEventListener touchEventListener;

    /// <summary>
    /// Set in onWillAppear and sent again with the result request in OnTouchScreen, so both
    /// requests name the same league.
    /// </summary>
    private int drefesLeagueId;
    private Unit unit;
    private DrefesLeagueUser drefesLeagueUser;
    private DrefesLeagueUser rivalDrefesLeagueUser;
    /// <summary>
    /// Built once per battle; OnTouchScreen sends its WinsCount to the server, and the whole object
    /// is handed on to the result controller.
    /// </summary>
    private BattleProcess battleProcess;
    private Dictionary<string, Asset> assetDictionary;

    public static string PrefabDirPath
    {
        get { return "Prefabs/DrefesLeague"; }
    }

    public static string PrefabName
    {
        get { return "DrefesLeagueBattleExecuteController"; }
    }

    protected override string BGMAssetCode
    {
        get { return PreloadAssetCodes.BGMLive; }
    }

    public override void onWillAppear(GameKit.ControllerParameter controllerParameter, Action<GameKit.IControllerTransitionStatus> completion)
    {
        drefesLeagueId = controllerParameter.GetValue<int>(ParameterKey.DrefesLeagueId);
        string rivalUserId = controllerParameter.GetValue<string>(ParameterKey.RivalUserId);
        DrefesLeagueBattleExecuteRequest request = new DrefesLeagueBattleExecuteRequest(drefesLeagueId, rivalUserId);
        // The same completion is also given to the helper as its last argument, next to the
        // success callback.
        CommunicateServerOnWillAppear(request, new Action<ServerResponse>((ServerResponse _response) =>
        {
            DrefesLeagueBattleExecuteResponse response = _response as DrefesLeagueBattleExecuteResponse;
            assetDictionary = response.AssetDictionary;
            unit = response.Unit;
            drefesLeagueUser = response.DrefesLeagueUser;
            rivalDrefesLeagueUser = response.RivalDrefesLeagueUser;
            // The rival's unit, its name and RivalUserCardsIndexes come from the rival user in the
            // response, and the player's side comes from response.Unit.
            battleProcess = new BattleProcess(response.RivalDrefesLeagueUser.Name, response.Unit, response.Unit.Name, response.RivalDrefesLeagueUser.Unit, response.RivalDrefesLeagueUser.Unit.Name, response.RivalUserCardsIndexes, response.AdvantageIdolTypes, false);
            // PreloadAssetCodes.AnimationBattle is read from _assets, which only exist once this
            // switch has delivered them. Completion is reported last, so the screen appears only
            // after sceneManager has been initialized.
            GameKit.Service<PreloadAssetService>.SharedInstance.SwitchOnWillAppear(PreloadAssetCodeLists.Battle, new Action<Dictionary<string, Asset>>((Dictionary<string, Asset> _assets) =>
            {
                SsAnimationAsset battleAnimationAsset = new SsAnimationAsset();
                battleAnimationAsset.Initialize(_assets[PreloadAssetCodes.AnimationBattle]);
                // The scene manager gets the server's asset dictionary, not the preload map; the
                // preload map only supplies the battle animation.
                sceneManager.Initialize(battleProcess, null, response.AssetDictionary, battleAnimationAsset);
                completion(GameKit.ControllerTransitionStatus.Completed);
            }), completion);
        }), completion);
    }

    public override void onAppear()
    {
        ClearTransitionHistory();
        // The listener stays off while the battle runs, so a tap cannot send the result request
        // before OnFinishBattle.
        GameKit.UIUtil.TrySetActive(touchEventListener, false);
        // OnFinishBatle is the scene manager's member as spelled there.
        sceneManager.OnFinishBatle = new Action(OnFinishBattle);
    }

    public override void OnDisappear()
    {
        CommonAudioPlayer.StopSE();
    }

    /// <summary>
    /// Unity calls Start once for this component, and the battle is started from here.
    /// </summary>
    private void Start()
    {
        sceneManager.StartBattle(null);
    }

    public void OnFinishBattle()
    {
        GameKit.UIUtil.TrySetActive(touchEventListener, true);
        touchEventListener.onClick = new TouchEventListener.VectorDelegate((GameObject _go, Vector2 _position) =>
        {
            // The handler removes itself before it does any work, so a second tap cannot send the
            // result request twice.
            touchEventListener.onClick = null;
            OnTouchScreen();
        });
    }

    private void PrepareTransition(Action completion)
    {
        // A black cover on ModalLayerL2 fades in over 0.5 seconds, and completion runs only after
        // the fade, so the screen switch happens under a full cover.
        BlackCoverView blackCoverView = this.PresentModalView<BlackCoverView>(BlackCoverView.Prefab, LayerDefine.LayerDepth.ModalLayerL2);
        blackCoverView.FadeIn(0.5f, new Action(() =>
        {
            completion();
        }));
    }

    private void OnTouchScreen()
    {
        DrefesLeagueBattleResultRequest request = new DrefesLeagueBattleResultRequest(drefesLeagueId, rivalDrefesLeagueUser.UserId, battleProcess.WinsCount);
        CommunicateServer(request, Loading.LoadingViewType.Mini, new Action<ServerResponse>((ServerResponse _response) =>
        {
            DrefesLeagueBattleResultResponse response = _response as DrefesLeagueBattleResultResponse;
            DrefesLeagueBattleResultView resultView = this.AddView<DrefesLeagueBattleResultView>(DrefesLeagueBattleResultView.Prefab, LayerDefine.LayerDepth.SecondUILayerL7);
            // The view receives the user as it was before the battle (drefesLeagueUser), the
            // updated user from the response and the points gained. The action passed last is what
            // leads on to the next screen.
            resultView.Initialize(drefesLeagueUser, response.DrefesLeagueUser, response.GotPoint, unit, assetDictionary, new Action(() =>
            {
                PrepareTransition(new Action(() =>
                {
                    // The result view is closed behind the black cover, and only then is the
                    // controller switched.
                    resultView.Close();
                    // These keys must match what DrefesLeagueBattleResultController reads in its
                    // onWillAppear. IsKeepStoppedAudioAssets is set to true for the switch.
                    AppApplication.SwitchController<DrefesLeagueBattleResultController>(new GameKit.ControllerParameter()
                    {
                        { DrefesLeagueBattleResultController.ParameterKey.AssetDictionary, assetDictionary },
                        { DrefesLeagueBattleResultController.ParameterKey.BattleProcess, battleProcess },
                        { DrefesLeagueBattleResultController.ParameterKey.Unit, unit },
                        { DrefesLeagueBattleResultController.ParameterKey.RivalDrefesLeagueUser, rivalDrefesLeagueUser },
                        { DrefesLeagueBattleResultController.ParameterKey.BattleResultResponse, response },
                        { AppPrefabController.ParameterKey.IsKeepStoppedAudioAssets, true }
                    }, true);
                }));
            }));
        }), true);
    }

    /// <summary>
    /// A caller must set DrefesLeagueId, read as an int, and RivalUserId, read as a string;
    /// DrefesLeagueRivalDetailController does so.
    /// </summary>
    public class ParameterKey
    {
        public static readonly string DrefesLeagueId = "DrefesLeagueId";
        public static readonly string RivalUserId = "RivalUserId";
    }
}
