/*
 * Runs the extra game played after a raid live. onWillAppear sends the live id and two first-time
 * flags from preferences. It stores the response, builds the extra-game animation asset, and
 * completes the transition once the engine reports it is initialized. onAppear fades in from
 * black, plays the engine's opening and starts the game. The engine reports the successful card
 * ids to FinishGame, which sends them to the server and shows the result. Closing the result
 * clears the first-time flags, fades out and returns to LiveDetailController.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class LiveExtraGameController : AppPrefabController
{
    /// <summary>
    /// Also read by LiveController for its appeal request. Both keys read as true until
    /// GoNextController first stores false.
    /// </summary>
    public static readonly string FirstPlayPrefKey = "live_extra_game_first_play";
    public static readonly string FirstBonusPrefKey = "live_extra_game_first_bonus";

    public class ParameterKey
    {
        public static readonly string RaidLiveId = "RaidLiveId";
    }

    public static string PrefabDirPath
    {
        get { return "Prefabs/LiveExtraGame"; }
    }

    public static string PrefabName
    {
        get { return "LiveExtraGameController"; }
    }

    protected override string BGMAssetCode
    {
        get { return PreloadAssetCodes.BGMLiveExtraGame; }
    }

    [SerializeField] private LiveExtraGameEngine liveExtraGameEngine;

    [SerializeField] private LiveExtraGameAutoButton autoButton;

    private RaidLive raidLive;

    private Dictionary<string, Asset> assetDictionary;

    /// <summary>
    /// The intro chain of fade, opening and game start. The auto button can disable it.
    /// </summary>
    private ActionChainManager actionChain;

    private SsAnimationAsset liveExtraGameAnimationAsset;

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        var raidLiveId = controllerParameter.GetValue<string>(ParameterKey.RaidLiveId);
        var firstPlay = PrefUtil.GetBool(FirstPlayPrefKey, true);
        var firstBonus = PrefUtil.GetBool(FirstBonusPrefKey, true);
        var request = new RaidLiveExtraGameRequest(raidLiveId, firstPlay, firstBonus);
        CommunicateServerOnWillAppear(request, (_response) =>
        {
            var response = _response as RaidLiveExtraGameResponse;

            this.assetDictionary = response.AssetDictionary;
            this.raidLive = response.RaidLive;

            Service<PreloadAssetService>.SharedInstance.SwitchOnWillAppear(PreloadAssetCodeLists.LiveExtraGame, (_assets) =>
            {
                this.liveExtraGameAnimationAsset = new SsAnimationAsset();
                this.liveExtraGameAnimationAsset.Initialize(_assets[PreloadAssetCodes.AnimationLiveExtraGame]);
                // FinishGame is the engine's end-of-game callback. The last lambda completes the
                // transition, so the screen appears only after the engine has initialized.
                this.liveExtraGameEngine.Initialize(response.Unit.UserCards, raidLive.ExtraGameBonusAppeared, raidLive.ExtraGameBonusThreshold,
                    response.AssetDictionary, this.liveExtraGameAnimationAsset, FinishGame, () =>
                    {
                        completion(ControllerTransitionStatus.Completed);
                    });
            }, completion);
        }, completion);
    }

    public override void onAppear()
    {
        Service<BackKeyService>.SharedInstance.IsSuspended = true;

        // Subscribed on appear; no unsubscribe is shown.
        autoButton.OnClickAutoButton += OnClickAutoButton;

        actionChain = ActionChainManager.Create(gameObject);
        // Fades the black cover out over 0.5 seconds, matching the fade-in on the screen that
        // switched here, and closes it before the opening.
        actionChain.Add((_completion) =>
        {
            var view = PresentModalView<BlackCoverView>(BlackCoverView.Prefab);
            view.FadeOut(0.5f, () =>
            {
                view.Close();
                _completion();
            });
        });
        actionChain.Add((_completion) =>
        {
            liveExtraGameEngine.PlayOpening(_completion);
        });
        actionChain.Add(() =>
        {
            liveExtraGameEngine.StartGame();
        });
        actionChain.Execute();
    }

    public override void OnDisappear()
    {
        Service<BackKeyService>.SharedInstance.IsSuspended = false;
    }

    public void OnClickAutoButton()
    {
        if (actionChain != null)
        {
            // Stops the remaining intro steps if the chain exists.
            actionChain.Disable();
        }
    }

    private void FinishGame(List<int> successedCardIds)
    {
        // Only the ids of successful cards are sent. The result view's close callback leads to
        // GoNextController.
        var request = new RaidLiveExtraGameResultRequest(raidLive.Id, successedCardIds);
        CommunicateServer(request, Loading.LoadingViewType.Mini, (_response) =>
        {
            var response = _response as RaidLiveExtraGameResultResponse;
            var view = PresentModalView<LiveExtraGameResultView>(LiveExtraGameResultView.Prefab, false);
            view.Initialize(response, liveExtraGameAnimationAsset, assetDictionary, () =>
            {
                GoNextController();
            });
        }, true);
    }

    private void GoNextController()
    {
        // First play is cleared after any finished game, but the first-bonus flag only when the
        // bonus appeared in this live.
        PrefUtil.SetBool(FirstPlayPrefKey, false);
        if (raidLive.ExtraGameBonusAppeared)
        {
            PrefUtil.SetBool(FirstBonusPrefKey, false);
        }

        var view = PresentModalView<BlackCoverView>(BlackCoverView.Prefab, LayerDefine.LayerDepth.ModalLayerL2);
        // The switch back to LiveDetailController happens only after the 0.5-second black fade-in
        // ends.
        view.FadeIn(0.5f, () =>
        {
            AppApplication.SwitchController<LiveDetailController>(new ControllerParameter()
            {
                { LiveDetailController.ParameterKey.RaidLiveId, raidLive.Id }
            }, true);
        });
    }
}
