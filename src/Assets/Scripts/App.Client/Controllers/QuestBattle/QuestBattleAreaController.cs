/*
 * Shows the quest battle area before a fight, which is a screen with both units, luck, the fever
 * gauge, the time table and the hint footer. onWillAppear fetches the quest, both units, the asset
 * map and the raid-live flag from the server. It then prepares the three animation assets, the
 * background and both leaders' mini characters, and reports the transition complete only after all
 * of that is ready. onAppear relies on that state: it first shows the rival-appearance modal and
 * builds the board only when that modal closes. The menu, mission, event and jewel buttons each
 * open a modal, and the battle button moves on to QuestBattleController with the selected area
 * index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using GameKit;

/// <summary>
/// クエストのバトルエリア画面
/// </summary>
public class QuestBattleAreaController : AppPrefabController
{
    /// <summary>
    /// Hides the base ParameterKey with new. The key string is the same one QuestBattleController
    /// uses, but forwarding goes through that controller's own key.
    /// </summary>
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
        get { return "QuestBattleAreaController"; }
    }

	protected override string BGMAssetCode {
		get { return PreloadAssetCodes.BGMLiveBackstage; }
	}

    [SerializeField]
    private QuestLiveButton liveButton;

    [SerializeField]
    private QuestLuck luck;

    [SerializeField]
    private QuestTimeTable timeTable;

    [SerializeField]
    private QuestFeverGauge feverGauge;

    [SerializeField]
    private UnitViewModel myUnitViewModel;

    [SerializeField]
    private UnitViewModel rivalUnitViewModel;

    [SerializeField]
    private UILabel myUnitPointLabel;

    [SerializeField]
    private UILabel feverPointUpMessage;

    [SerializeField]
    private UISprite feverPointUpIcon;

    [SerializeField]
    private UIButton battleButton;

    private Quest quest;
    private UserCurrentQuest userCurrentQuest;
    private Dictionary<string, Asset> assetMap;
    private Unit myUnit;
    private Unit rivalUnit;
    private bool raidLiveExist;
    private MiniCharacterView characterView;
    /// <summary>
    /// Nullable, so it stays null when no parameter arrives. It is passed on unchanged to the
    /// battle screen in OnClickBattleExecuteButton.
    /// </summary>
    private int? questSelectedAreaIndex;
    private SsAnimationAsset uiAnimationAsset;
    private SsAnimationAsset drefesAppearAnimationAsset;
    private SsAnimationAsset liveSpeakerAnimationAsset;

    /// <summary>
    /// Added to each unit view's local position so that leader's mini character is drawn 60 units
    /// above its unit view. characterScale then draws it at 65% size.
    /// </summary>
    private static readonly Vector3 characterPositionDiff = new Vector3(0f, 60f, 0f);
    private static readonly Vector3 characterScale = new Vector3(0.65f, 0.65f, 1f);
    /// <summary>
    /// These two keys link the assets registered in onWillAppear to the Show and PlayLoop calls in
    /// onAppear, so the strings must match in both places.
    /// </summary>
    private static readonly string myUnitLeaderCardKey = "MyLeader";
    private static readonly string rivalUnitLeaderCardKey = "RivalLeader";
    /// <summary>
    /// Colour of the unit point label during fever: full red, green 72/255 and blue 135/255. The
    /// label goes back to white when there is no fever.
    /// </summary>
    private static readonly Color feverUnitPointColor = new Color(1f, (72.0f / 255), (135.0f / 255));

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        if (controllerParameter != null)
        {
            questSelectedAreaIndex = controllerParameter.GetValue<int?>(QuestBattleAreaController.ParameterKey.QuestSelectedAreaIndex);
        }

        var request = new QuestBattleRequest();
        this.CommunicateServerOnWillAppear(request, (_response) =>
        {
            var response = _response as QuestBattleResponse;
            quest = response.Quest;
            userCurrentQuest = response.UserCurrentQuest;
            myUnit = response.Unit;
            rivalUnit = response.RivalUnit;
            assetMap = response.AssetDictionary;
            raidLiveExist = response.RaidLiveExist;

            // All three animation assets are created here and used only in onAppear, so onAppear
            // depends on this callback having run first.
            uiAnimationAsset = new SsAnimationAsset();
            uiAnimationAsset.Initialize(SsAnimationAsset.AnimationPathes.ProduceUI);

            drefesAppearAnimationAsset = new SsAnimationAsset();
            drefesAppearAnimationAsset.Initialize(SsAnimationAsset.AnimationPathes.DrefesAppear);

            liveSpeakerAnimationAsset = new SsAnimationAsset();
            liveSpeakerAnimationAsset.Initialize(SsAnimationAsset.AnimationPathes.LiveSpeaker);

            // キャラクターのアセットを事前準備
            var characterAssetDictionary = new Dictionary<string, Asset>();
            // Both leaders' MiniCharacterAssetCode values must be keys in the response's asset
            // dictionary, or the indexer throws KeyNotFoundException. The two keys added are
            // distinct constants, so Add does not hit a duplicate.
            characterAssetDictionary.Add(myUnitLeaderCardKey, response.AssetDictionary[myUnit.LeaderUserCard.MiniCharacterAssetCode]);
            characterAssetDictionary.Add(rivalUnitLeaderCardKey, response.AssetDictionary[rivalUnit.LeaderUserCard.MiniCharacterAssetCode]);

            // 他のアセットを事前準備
            PreloadAssetService.SharedInstance.SwitchOnWillAppear(PreloadAssetCodeLists.BeforeBattle,
                (Dictionary<string, Asset> preloadAssetMap) =>
                {
                    // The callbacks are nested, so completion fires only after the preload switch,
                    // the background asset and the character readying have all finished. This
                    // guarantees characterView exists by the time onAppear runs.
                    PreloadAssetService.SharedInstance.GetAsset(PreloadAssetCodes.Background28, _asset =>
                    {
                        SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());

                        // キャラクター
                        characterView = AddView<MiniCharacterView>(MiniCharacterView.Prefab, LayerDefine.LayerDepth.GameLayerL5);
                        characterView.SsMotionManager.Ready(characterAssetDictionary, () =>
                        {
                            completion(ControllerTransitionStatus.Completed);
                        });
                    });
                }, completion);

        }, completion);
    }

    public override void onAppear()
    {
        // The history is cleared here and again in OnDisappear, so this screen keeps no back stack
        // of its own. Back-key handling comes from the quest helper instead.
        ClearTransitionHistory();
        QuestController.SetBackKeyActionOnQuest();

        // These three widgets share the single uiAnimationAsset loaded in onWillAppear.
        luck.Initialize(uiAnimationAsset);
        liveButton.Initialize(uiAnimationAsset);
        feverGauge.Initialize(uiAnimationAsset);

        // ドレフェス出現系のモーダル
        var drefesAppearView = PresentModalView<QuestDrefesAppearView>(QuestDrefesAppearView.Prefab, LayerDefine.LayerDepth.ModalLayerL2);
        drefesAppearView.Initialize(rivalUnit, assetMap, drefesAppearAnimationAsset);
        // Everything in this delegate waits for the rival-appearance modal to close, so the
        // characters, gauges, footer and unit views stay unpopulated until then.
        drefesAppearView.AddOnCloseDelegate(_layer =>
        {
            // キャラクター描画
            characterView.SsMotionManager.Show(myUnitLeaderCardKey, myUnitViewModel.transform.localPosition + characterPositionDiff, characterScale);
            characterView.SsMotionManager.Show(rivalUnitLeaderCardKey, rivalUnitViewModel.transform.localPosition + characterPositionDiff, characterScale);

            // キャラクター待機Loop再生
            characterView.PlayLoop(myUnitLeaderCardKey, MiniCharacterView.MotionType.Wait, 1, 0);
            characterView.PlayLoop(rivalUnitLeaderCardKey, MiniCharacterView.MotionType.Wait, 1, 0);

            luck.UpdateView(userCurrentQuest.Luck);
            feverGauge.UpdateView(UserService.SharedInstance.User.FeverPoint, QuestConstants.MaxFeverPoint);
            liveButton.UpdateView(raidLiveExist);

            // LiveFooter
            var footerView = AddView<LiveFooterView>(LiveFooterView.Prefab, LayerDefine.LayerDepth.UILayerL10);
            footerView.MessageLabel.text = string.Format(AppLocalization.Dictionary.QuestBattleHintMessageFormat, rivalUnit.LeaderUserCard.Name);
            footerView.Initialize(liveSpeakerAnimationAsset, true);

            // 連続クリアによるフィーバー表示
            if (IsFeverNow())
            {
                feverGauge.StartFever();
                feverPointUpMessage.gameObject.SetActive(true);
                feverPointUpIcon.gameObject.SetActive(true);
                myUnitPointLabel.color = feverUnitPointColor;
                ApplyFeverBonus(myUnit);
            }
            else
            {
                feverPointUpMessage.gameObject.SetActive(false);
                feverPointUpIcon.gameObject.SetActive(false);
                myUnitPointLabel.color = Color.white;
            }

            // Both unit views are bound from the same asset map received in onWillAppear.
            myUnitViewModel.BindEntityToView(assetMap, myUnit);
            rivalUnitViewModel.BindEntityToView(assetMap, rivalUnit);

            // The empty callback means nothing follows once the time table finishes changing.
            timeTable.Change(userCurrentQuest.RemainingDays, () => { });

			// On the first visit, the QuestLive1 tutorial plays and then guides a tap onto
			// battleButton. That tap starts the battle through the same handler as a normal click.
			if (!TutorialConductor.IsPassedTutorial(TutorialConductor.TutorialType.QuestLive1))
			{
				TutorialConductor.PlayTutorialAsObservable(TutorialConductor.TutorialType.QuestLive1).SelectMany(_ =>
				{
					return TutorialConductor.ViewTapGuideAsObservable<UIButton>(battleButton);
				}).Subscribe(_ => OnClickBattleExecuteButton());
			}
        });
        // The animation starts only after the close delegate is registered, so the board is always
        // built when the modal closes.
        drefesAppearView.StartAnimation();
    }

	public override void OnDisappear()
	{
		ClearTransitionHistory();
	}

    /// <summary>
    /// Menuボタンのイベント
    /// </summary>
    public void OnClickMenuButton()
    {
        // Fetches character affection data first, then opens the menu. The menu's mission and
        // event buttons are wired back to this controller's handlers.
        var request = new QuestCharacterLovesRequest();
        CommunicateServer(request, (_response) =>
        {
            var response = _response as QuestCharacterLovesResponse;
            var view = PresentModalView<QuestMenuView>(QuestMenuView.Prefab, LayerDefine.LayerDepth.ModalLayerL1, true, true);
            view.Initialize(userCurrentQuest, response.UserCards, response.CharacterIdHeartsCountMap, response.AssetDictionary);
			view.OnClickMissionButtonAction = OnClickMissionButton;
			view.OnClickEventButtonAction = OnClickEventButton;
        });
    }

    /// <summary>
    /// ミッションボタンのイベント
    /// </summary>
    public void OnClickMissionButton()
    {
        // quest.Id comes from the onWillAppear response. The mission and event handlers send the
        // same request and differ only in which modal shows the result.
        var request = new QuestEventsRequest(quest.Id);
        CommunicateServer(request, (_response) =>
        {
            var response = _response as QuestEventsResponse;
            var view = PresentModalView<QuestMissionInfoView>(QuestMissionInfoView.Prefab, LayerDefine.LayerDepth.ModalLayerL2, true, false);
            view.SetQuestAndUserQuest(quest, response.UserQuest);
        });
    }

    /// <summary>
    /// イベントボタンのイベント
    /// </summary>
    public void OnClickEventButton()
    {
        var request = new QuestEventsRequest(quest.Id);
        CommunicateServer(request, (_response) =>
        {
            var response = _response as QuestEventsResponse;
            var view = PresentModalView<QuestEventProgressView>(QuestEventProgressView.Prefab, LayerDefine.LayerDepth.ModalLayerL2, true, false);
            view.SetUserQuestAndCardEventSummaries(response.UserQuest, response.CardEventSummaries);
        });
    }

    /// <summary>
    /// SS珠の表示ボタンのイベント
    /// </summary>
    public void OnClickConfirmJewelButton()
    {
        var view = PresentModalView<QuestJewelInfoView>(QuestJewelInfoView.Prefab, LayerDefine.LayerDepth.ModalLayerL1);
        view.SetJewelsCountMap(userCurrentQuest.JewelsCountMap);
    }

    /// <summary>
    /// Liveボタン押下時のイベント
    /// </summary>
    public void OnClickLiveButton()
    {
        // Does nothing when no raid live exists. From the live list, the back key goes to
        // MyPageController rather than returning here.
        if (raidLiveExist)
        {
            var parameter = new ControllerParameter();
            parameter.BackKeyAction = () =>
                {
                    AppApplication.SwitchController<MyPageController>();
                };
            AppApplication.SwitchController<LiveListController>(parameter);
        }
    }

    /// <summary>
    /// 戦闘実施ボタン押下時のイベント
    /// </summary>
    public void OnClickBattleExecuteButton()
    {
        // The start voice plays only when the unit has a leader card. The switch to the battle
        // screen happens either way.
        UserCard leaderUserCard = myUnit.LeaderUserCard;
        if (leaderUserCard != null)
        {
            // ステージスタートボイス再生
            AudioPlayService.SharedInstance.PlayOnce(
                name,
                leaderUserCard.LiveStartVoiceAssetCode,
                AudioPlayService.AudioLayerType.Voice, true);
        }

        var parameter = new ControllerParameter();
        // Forwards the area index, possibly null, under QuestBattleController's key so the battle
        // screen can pass it on again.
        parameter.Add(QuestBattleController.ParameterKey.QuestSelectedAreaIndex, questSelectedAreaIndex);
        AppApplication.SwitchController<QuestBattleController>(parameter);
    }

    private bool IsFeverNow()
    {
        // Fever is active once the fever point reaches the maximum; reaching it exactly also
        // counts.
        return (UserService.SharedInstance.User.FeverPoint >= QuestConstants.MaxFeverPoint);
    }

    private void ApplyFeverBonus(Unit unit)
    {
        foreach (var unitUserCard in unit.UserCards)
        {
            // Overwrites each base stat with floor(stat × FeverBonusRate). For example, a rate of
            // 1.5 turns Dance 333 into floor(499.5) = 499. Because the value is replaced, each
            // call compounds on the last, and it runs once per close of the modal. The battle
            // screen applies its own bonus to a fresh server response.
            unitUserCard.Dance = Mathf.FloorToInt(unitUserCard.Dance * BattleConstants.FeverBonusRate);
            unitUserCard.Vocal = Mathf.FloorToInt(unitUserCard.Vocal * BattleConstants.FeverBonusRate);
            unitUserCard.Perf = Mathf.FloorToInt(unitUserCard.Perf * BattleConstants.FeverBonusRate);
        }
    }
}
