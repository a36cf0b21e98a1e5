/*
 * Runs one raid live performance. onWillAppear sends the server the live id, the chosen LP amount
 * and the extra game's first-play flag, then swaps in the Live preload set and sets up the
 * animators before it completes the transition. onAppear readies the first unit, plays the
 * opening, and then runs one ActionChainManager that replays each unit's skills and card appeals
 * while the gauge climbs from BeforePt. The chain ends in FinishLive, which shows win or lose,
 * then the extra-game notice if it is playable, then fades to black and switches controller.
 * OnClickSkip disables the chain and goes straight to FinishLive.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class LiveController : AppPrefabController
{
    [SerializeField] private LiveTransitionAnimator transitionAnimator;

    [SerializeField] private LiveAudienceAnimator audienceAnimator;

    [SerializeField] private LiveCharacterAnimator characterAnimator;

    [SerializeField] private LiveAppealAnimator appealAnimator;

    [SerializeField] GameObject skipButton;

    [SerializeField] private LiveAchievementRatio achievementRatio;

    private SsAnimationAsset liveAnimtionAsset;
    private RaidLive raidLive;
    /// <summary>
    /// Running gauge value. Initialize sets it to raidLive.BeforePt, and AddPoint raises it as the
    /// chain runs; PlayResult then shows raidLive.CurrentPt on the gauge instead.
    /// </summary>
    private int point;
    private List<Unit> units;
    private Dictionary<string, Asset> assets;
    /// <summary>
    /// Stays null until the opening finishes and onAppear builds the chain, so OnClickSkip must
    /// check it for null before disabling it.
    /// </summary>
    private ActionChainManager appealActionChainManager;
    /// <summary>
    /// Set by PlayResult. After that, OnClickSkip does nothing.
    /// </summary>
    private bool isResultShown;

    public class ParameterKey
    {
        public static readonly string RaidLiveId = "RaidLiveId";
        /// <summary>
        /// The key string is the name of the UseLPType enum type, and the value stored under it is
        /// a RaidLive.UseLPType.
        /// </summary>
        public static readonly string LP = typeof(RaidLive.UseLPType).Name;
    }

    public static string PrefabDirPath
    {
        get { return "Prefabs/Live"; }
    }

    public static string PrefabName
    {
        get { return "LiveController"; }
    }

    protected override string BGMAssetCode
    {
        get { return PreloadAssetCodes.BGMLive; }
    }

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        var raidLiveId = controllerParameter.GetValue<string>(ParameterKey.RaidLiveId);
        var useLPType = controllerParameter.GetValue<RaidLive.UseLPType>(ParameterKey.LP);
        // Reads true when the flag was never stored. LiveExtraGameController sets it to false once
        // an extra game has ended.
        var firstPlay = PrefUtil.GetBool(LiveExtraGameController.FirstPlayPrefKey, true);
        var request = new RaidLiveAppealRequest(raidLiveId, useLPType, firstPlay);
        CommunicateServerOnWillAppear(request, (_response) =>
        {
            var response = _response as RaidLiveAppealResponse;

            this.raidLive = response.RaidLive;
            this.units = response.Units;
            this.assets = response.AssetDictionary;

            // Nested in the response callback so that raidLive, units and assets are set before
            // Initialize reads them.
            Service<PreloadAssetService>.SharedInstance.SwitchOnWillAppear(PreloadAssetCodeLists.Live, (_assets) =>
            {
                this.liveAnimtionAsset = new SsAnimationAsset();
                this.liveAnimtionAsset.Initialize(_assets[PreloadAssetCodes.AnimationLive]);
                this.Initialize();
                completion(ControllerTransitionStatus.Completed);
            }, completion);
        }, completion);
    }

    public override void onAppear()
    {
        // Back key stays off for the whole performance; OnDisappear turns it back on.
        Service<BackKeyService>.SharedInstance.IsSuspended = true;

        // Needs at least one unit, because units[0] throws on an empty list. AddUnitsActionChain
        // relies on this and skips the stand-by step for the first unit.
        characterAnimator.StandByUnit(units[0]);
        appealAnimator.StandByUnit(units[0]);

        PlayOpening(() =>
        {
            // Built only after the opening has finished. The last step added after all unit steps
            // calls FinishLive.
            appealActionChainManager = ActionChainManager.Create(gameObject);
            AddUnitsActionChain(appealActionChainManager, units);
            appealActionChainManager.Add(() =>
            {
                FinishLive();
            });
            appealActionChainManager.Execute();
        });
    }

    public override void OnDisappear()
    {
        Service<BackKeyService>.SharedInstance.IsSuspended = false;
    }

    private void Initialize()
    {
        achievementRatio.Initialize(raidLive);
        transitionAnimator.Initialize(raidLive, assets, liveAnimtionAsset);
        characterAnimator.Initialize(assets, liveAnimtionAsset);
        appealAnimator.Initialize(raidLive, assets, liveAnimtionAsset);
        audienceAnimator.Initialize(liveAnimtionAsset);
        // The gauge starts from the points held before this live, and AddPoint adds to it from
        // there.
        point = raidLive.BeforePt;
        achievementRatio.UpdateView(point);
    }

    private void PlayOpening(Action completion)
    {
        transitionAnimator.PlayOpening(() =>
        {
            // PlayTitle gets two callbacks: one starts the audience background animation, the
            // other is the caller's completion, which builds the appeal chain.
            transitionAnimator.PlayTitle(raidLive.Live.Card, () =>
            {
                audienceAnimator.PlayBackgroundAnimation(raidLive.Live.IdolType);
            }, completion);
        });
    }

    /// <summary>
    /// Queues steps in this order for each unit: a stand-by step (not for the first unit), one step
    /// per skill whose IsHappened is true, then for each card an appeal icon, the appeal, a back
    /// icon and a point step. For example, one skill that happened and two cards give skill, icon0,
    /// appeal, back0, points, icon1, appeal, back1, points.
    /// </summary>
    private ActionChainManager AddUnitsActionChain(ActionChainManager actionChain, List<Unit> units)
    {
        int unitNumber = 0;
        foreach (var unit in units)
        {
            if (unitNumber > 0)
            {
                actionChain.Add((_completion) =>
                {
                    appealAnimator.StandByUnit(unit);
                    characterAnimator.StandByUnit(unit);
                    characterAnimator.PlayAppearIcons(_completion);
                });
            }

            foreach (var skill in unit.Skills)
            {
                // A per-iteration copy, so each queued lambda keeps its own skill and not the
                // loop's last one.
                var tmpUnitSkill = skill;
                if (tmpUnitSkill.IsHappened(unit))
                {
                    actionChain.Add((_completion) => { appealAnimator.PlayUnitSkill(tmpUnitSkill, _completion); });
                }
            }

            foreach (var userCard in unit.UserCards)
            {
                var tmpCard = userCard;

                // The icon slot is the card's position in unit.UserCards, found when the step
                // runs.
                actionChain.Add((_completion) => { characterAnimator.PlayAppealIcon(unit.UserCards.IndexOf(tmpCard), _completion); });

                if (tmpCard.DrefesSkill.Happened)
                {
                    actionChain.Add((_completion) => { appealAnimator.PlayAppealWithSkill(tmpCard, _completion); });
                    actionChain.Add((_completion) => { characterAnimator.PlayAppealBackIcon(unit.UserCards.IndexOf(tmpCard), _completion); });
                }
                else
                {
                    actionChain.Add((_completion) => { appealAnimator.PlayAppealWithoutSkill(tmpCard, _completion); });
                    actionChain.Add((_completion) => { characterAnimator.PlayAppealBackIcon(unit.UserCards.IndexOf(tmpCard), _completion); });
                }

                // Points depend on the same DrefesSkill check as the appeal above. These steps
                // take no completion callback.
                if (tmpCard.DrefesSkill.Happened)
                {
                    actionChain.Add(() => { AddPoint(tmpCard.PointWithAllSkills(unit.IdolType)); });
                }
                else
                {
                    actionChain.Add(() => { AddPoint(tmpCard.PointWithUnitSkill(unit.IdolType)); });
                }
            }

            unitNumber++;
        }

        return actionChain;
    }

    private void PlayResult(Action completion)
    {
        // Set first so that a skip pressed during the win or lose animation is ignored. The skip
        // button is also hidden.
        isResultShown = true;
        skipButton.SetActive(false);
        achievementRatio.UpdateView(raidLive.CurrentPt);

        // IsFinishedNow picks the win animation, and anything else picks the lose animation. Both
        // hand completion on to the next FinishLive step.
        if (raidLive.IsFinishedNow)
        {
            transitionAnimator.PlayWin(completion);
        }
        else
        {
            transitionAnimator.PlayLose(completion);
        }
    }

    private void AddPoint(int addPoint)
    {
        // No clamping here; achievementRatio gets the raw total.
        point += addPoint;
        achievementRatio.UpdateView(point);
    }

    private void FadeOut(Action completion)
    {
        // Fades a black cover in over 0.5 seconds. Sound effects are stopped and the live views
        // closed only once the screen is covered.
        var view = this.PresentModalView<BlackCoverView>(BlackCoverView.Prefab, LayerDefine.LayerDepth.ModalLayerL2);
        view.FadeIn(0.5f, () =>
        {
            Service<AudioPlayService>.SharedInstance.Stop(AudioPlayService.AudioLayerType.SE);
            transitionAnimator.CloseResultViews();
            audienceAnimator.CloseViews();
            var actionChain = ActionChainManager.Create(gameObject);
            // Waits 0.1 seconds after closing the views before handing control to completion.
            actionChain.Wait(0.1f);
            actionChain.Add(() =>
            {
                completion();
            }).Execute();
        });
    }

    private void FinishLive()
    {
        // Runs strictly in sequence: result, then the extra-game notice, then the fade, then the
        // controller switch. Each step starts only from the previous step's callback.
        PlayResult(() =>
        {
            ShowExtraGameAppearView(() =>
            {
                FadeOut(() =>
                {
                    GoNextController();
                });
            });
        });
    }

    private void ShowExtraGameAppearView(Action completion)
    {
        if (raidLive.ExtraGamePlayable)
        {
            // Switches to the extra-game BGM and shows its notice. The chain moves on only when
            // that view calls back.
            CommonAudioPlayer.PlayBGM(PreloadAssetCodes.BGMLiveExtraGame, 1f, true);
            var view = AddView<LiveExtraGameAppearView>(PlainView.Prefab, LayerDefine.LayerDepth.SecondUILayerL1);
            view.Initialize(assets, () =>
            {
                completion();
            });
        }
        else
        {
            completion();
        }
    }

    private void GoNextController()
    {
        var parameters = new ControllerParameter();
        // This key has the same value, "RaidLiveId", as the keys of LiveController and
        // LiveExtraGameController, so one parameter set serves either destination.
        parameters.Add(LiveDetailController.ParameterKey.RaidLiveId, raidLive.Id);

        if (raidLive.ExtraGamePlayable)
        {
            // The extra game is reached through TransitionController, which receives the target
            // controller's type name, with the normal loading view. Otherwise the flow returns to
            // LiveDetailController with the mini loading view.
            parameters.Add(TransitionController.ParameterKey.NextControllerName, typeof(LiveExtraGameController).ToString());
            AppApplication.SwitchController<TransitionController>(parameters, true, Loading.LoadingViewType.Normal);
        }
        else
        {
            AppApplication.SwitchController<LiveDetailController>(parameters, true, Loading.LoadingViewType.Mini);
        }
    }

    public void OnClickSkip()
    {
        // Only works before the result appears. It fills the gauge right away, stops any queued
        // appeal steps, closes the views and then runs the normal finish sequence.
        if (isResultShown == false)
        {
            achievementRatio.ShowImmediate();
            if (appealActionChainManager != null)
            {
                appealActionChainManager.Disable();
            }

            transitionAnimator.CloseViews();

            // Starts the audience background if the skip came before the title could start it, so
            // the result plays over it.
            if (audienceAnimator.IsPlayedBackgroundAnimation == false)
            {
                audienceAnimator.PlayBackgroundAnimation(raidLive.Live.IdolType);
            }

            appealAnimator.CloseViews();

            characterAnimator.CloseViews();

            FinishLive();
        }
    }
}
