/*
 * Runs the quest battle performance. onWillAppear requests the battle result data, adds fever and
 * jewel bonuses to the player's unit, builds a BattleProcess from both units, and initializes the
 * scene manager once the battle assets are preloaded. Start begins the battle, and until the
 * QuestLive2 tutorial is passed the skip button is held off while a tutorial popup shows.
 * OnFinishBattle, after that tutorial if it is still pending, reports the win count, fades to
 * black and switches to TransitionController with the next screen's name and the area index.
 * tapEventListener stays inactive from onAppear until the scene manager reports the battle
 * finished.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// クエスト戦闘演出画面
/// </summary>
public class QuestBattleController : AppPrefabController
{
    public new class ParameterKey
    {
        public static readonly string QuestSelectedAreaIndex = "QuestSelectedAreaIndex";
    }

    public static string PrefabDirPath
    {
        get { return "Prefabs/QuestBattle"; }
    }

    public static string PrefabName
    {
        get { return "QuestBattleController"; }
    }

	protected override string BGMAssetCode {
		get { return PreloadAssetCodes.BGMLive; }
	}

    [SerializeField]
    private BattleSceneManager sceneManager;

    [SerializeField]
    private GameObject tapEventListener;

    private BattleProcess battleProcess;
    private QuestBattleExecuteResponse response;

    /// <summary>
    /// Received from the area screen and passed to QuestController's SelectedAreaIndex key when the
    /// battle ends.
    /// </summary>
    private int? questSelectedAreaIndex;

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        if (controllerParameter != null)
        {
            questSelectedAreaIndex = controllerParameter.GetValue<int?>(QuestBattleController.ParameterKey.QuestSelectedAreaIndex);
        }

        var request = new QuestBattleExecuteRequest();

        CommunicateServerOnWillAppear(request, (_response) =>
        {
            response = (_response as QuestBattleExecuteResponse);

            // The same localized title is used for both units.
            var myUnitTitle = AppLocalization.Dictionary.QuestBattleUnitTitle;
            var rivalUnitTitle = AppLocalization.Dictionary.QuestBattleUnitTitle;

            // The fever and jewel bonuses both add to the WithUnitSkill stats from the base Dance,
            // Vocal and Perf values. Because of that, their order does not change the totals.
            if (IsFeverNow())
            {
                ApplyFeverBonus(response.Unit);
            }

            ApplyJewelBonus(response.Unit, response.UserCurrentQuest);

            battleProcess = new BattleProcess(
                null,
                response.Unit, myUnitTitle,
                response.RivalUnit, rivalUnitTitle,
                response.RivalUserCardsIndexes,
                response.Battle.BonusIdolTypes,
                false);

            PreloadAssetService.SharedInstance.SwitchOnWillAppear(PreloadAssetCodeLists.Battle,
                (Dictionary<string, Asset> _assets) =>
                {
                    var animationAsset = new SsAnimationAsset();
                    // The preloaded map must contain the battle animation code, or the indexer
                    // throws KeyNotFoundException. Completion is reported only after the scene
                    // manager has been initialized.
                    animationAsset.Initialize(_assets[PreloadAssetCodes.AnimationBattle]);
                    sceneManager.Initialize(battleProcess, null, response.AssetDictionary, animationAsset);
                    completion(ControllerTransitionStatus.Completed);
                }, completion);

        }, completion);
    }

    public override void onAppear()
    {
		// Until the QuestLive2 tutorial is passed, skip is disabled here, and also in Start's
		// callback while the popup is shown.
		if (!TutorialConductor.IsPassedTutorial(TutorialConductor.TutorialType.QuestLive2))
		{
			//Skipを無効にする
			sceneManager.SkipButton.isEnabled = false;
		}

		//チュートリアルポップアップを出す為に工程をまたぐ
		tapEventListener.gameObject.SetActive(false);
		// Taps are re-enabled only through this finish callback, so OnFinishBattle cannot be
		// reached through tapEventListener while the battle is still running.
		sceneManager.OnFinishBatle = () =>
		{
			tapEventListener.gameObject.SetActive(true);
		};
    }

    /// <summary>
    /// The popup's close callback re-enables skip, so skip is off only while the tutorial popup is
    /// pending.
    /// </summary>
    void Start()
    {
        sceneManager.StartBattle(() =>
        {
			if (!TutorialConductor.IsPassedTutorial(TutorialConductor.TutorialType.QuestLive2))
			{
				//Skipを無効にする
				sceneManager.SkipButton.isEnabled = false;

				TutorialConductor.ViewPopup(this, TutorialPopupTaskHolder.TaskType.QuestLive, () => {
					sceneManager.SkipButton.isEnabled = true;
				});
			}
        });
    }

    /// <summary>
    /// スキップボタン押下時のイベント
    /// </summary>
    public void OnClickSkipButton()
    {
    }

    /// <summary>
    /// 戦闘終了時のイベント
    /// </summary>
    public void OnFinishBattle()
    {
    	// On the first run, the QuestLive2 tutorial plays before the finish request. Later runs
    	// send it straight away.
    	if (!TutorialConductor.IsPassedTutorial(TutorialConductor.TutorialType.QuestLive2))
    	{
    		TutorialConductor.PlayTutorial(TutorialConductor.TutorialType.QuestLive2, () =>
			{
				SendFinishRequest();
			});
    	}
    	else
    	{
			SendFinishRequest();
    	}
	}

	private void SendFinishRequest()
	{
		// Does nothing unless battleProcess reports the battle as ended, so an early call sends no
		// request.
		if (battleProcess.IsBattleEnded())
		{
			// Only the win count from battleProcess is reported to the server.
			var request = new QuestBattleFinishRequest(battleProcess.WinsCount);
			CommunicateServer(request, Loading.LoadingViewType.Mini, (_response) =>
			{
				//タッチイベントの抑制
				tapEventListener.gameObject.SetActive(false);

				// フェードインして遷移
				PrepareTransition(() =>
				{
					var controllerParameter = new ControllerParameter();
					var nextControllerName = _response.AppControllerName;
					// Falls back to "QuestController" when the server returns a null or empty next
					// controller name.
					if (string.IsNullOrEmpty(nextControllerName))
					{
						nextControllerName = "QuestController";
					}
					controllerParameter.Add(TransitionController.ParameterKey.NextControllerName, nextControllerName);
					controllerParameter.Add(QuestController.ParameterKey.SelectedAreaIndex, questSelectedAreaIndex);
					// The transition screen receives both the destination name and the area index,
					// so the quest screen can reopen on the same area.
					AppApplication.SwitchController<TransitionController>(controllerParameter, true);
				});
			});
		}
	}

    private void PrepareTransition(Action completion)
    {
        var blackCoverView = PresentModalView<BlackCoverView>(BlackCoverView.Prefab, LayerDefine.LayerDepth.ModalLayerL2);
        // The result view is closed under the black cover once the fade finishes, and only then
        // does completion switch controllers.
        blackCoverView.FadeIn(0.5f, () =>
        {
            sceneManager.CloseResultView();
            completion();
        });
    }

    private bool IsFeverNow()
    {
        return (UserService.SharedInstance.User.FeverPoint >= QuestConstants.MaxFeverPoint);
    }

    private void ApplyFeverBonus(Unit unit)
    {
        foreach (var unitUserCard in unit.UserCards)
        {
            // Adds only the extra part, floor(base × (FeverBonusRate − 1)), to the WithUnitSkill
            // stat and leaves the base stat unchanged. For example, a rate of 1.5 on Dance 333
            // adds floor(166.5) = 166.
            unitUserCard.DanceWithUnitSkill += Mathf.FloorToInt(unitUserCard.Dance * (BattleConstants.FeverBonusRate - 1));
            unitUserCard.VocalWithUnitSkill += Mathf.FloorToInt(unitUserCard.Vocal * (BattleConstants.FeverBonusRate - 1));
            unitUserCard.PerfWithUnitSkill += Mathf.FloorToInt(unitUserCard.Perf * (BattleConstants.FeverBonusRate - 1));
        }
    }

    private void ApplyJewelBonus(Unit unit, UserCurrentQuest userCurrentQuest)
    {
        // Adds each missing SS jewel type with a count of 0 so the indexers in the loop below
        // cannot throw. This changes the response's map in place.
        if (!userCurrentQuest.JewelsCountMap.ContainsKey(Jewel.Type.RedSS))
        {
            userCurrentQuest.JewelsCountMap.Add(Jewel.Type.RedSS, 0);
        }

        if (!userCurrentQuest.JewelsCountMap.ContainsKey(Jewel.Type.BlueSS))
        {
            userCurrentQuest.JewelsCountMap.Add(Jewel.Type.BlueSS, 0);
        }

        if (!userCurrentQuest.JewelsCountMap.ContainsKey(Jewel.Type.YellowSS))
        {
            userCurrentQuest.JewelsCountMap.Add(Jewel.Type.YellowSS, 0);
        }

        foreach (var unitUserCard in unit.UserCards)
        {
            // Red jewels raise Dance, blue raise Vocal and yellow raise Perf, each by one
            // thousandth of the base stat per jewel. For example, Dance 2000 with 3 red jewels
            // gives 2000 × 3 / 1000 = 6 added.
            unitUserCard.DanceWithUnitSkill += Mathf.FloorToInt(unitUserCard.Dance * userCurrentQuest.JewelsCountMap[Jewel.Type.RedSS] / 1000);
            unitUserCard.VocalWithUnitSkill += Mathf.FloorToInt(unitUserCard.Vocal * userCurrentQuest.JewelsCountMap[Jewel.Type.BlueSS] / 1000);
            unitUserCard.PerfWithUnitSkill += Mathf.FloorToInt(unitUserCard.Perf * userCurrentQuest.JewelsCountMap[Jewel.Type.YellowSS] / 1000);
        }
    }
}
