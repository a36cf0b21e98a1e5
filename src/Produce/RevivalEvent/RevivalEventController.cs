/*
 * Shows the hub screen for one revival event. onWillAppear fetches the event for the id passed in
 * the parameters and stores the response before reporting completion. onAppear, PlayBGM and every
 * click handler read that stored response. onAppear binds the view models, shows one of two
 * quest-button variants, picks one of three bonus panels, fills the reward badges and sets up the
 * live button animation. Click handlers open the quest, live, story, bonus, period and rule views,
 * usually with a parameter that carries a return action. The finish flow confirms, posts a finish
 * request and goes to the my-page screen.
 */
using System;
using System.Collections.Generic;

using GameKit;
using UnityEngine;

public class RevivalEventController : AppPrefabController
{
    public class ParameterKey
    {
        public static readonly string RevivalEventId = "RevivalEventId";
    }

    public static string PrefabDirPath
    {
        get { return "Prefabs/RevivalEvent"; }
    }

    public static string PrefabName
    {
        get { return "RevivalEventController"; }
    }

    protected override string BGMAssetCode
    {
        get { return PreloadAssetCodes.BGMMain; }
    }

    [SerializeField]
    private RevivalEventViewModel revivalEventViewModel;

    [SerializeField]
    private RevivalEventUserViewModel revivalEventUserViewModel;

    [SerializeField]
    private UILabel revivalEventPeriod;

    [SerializeField]
    private RevivalEventPointBonusViewModel nextBonusViewModel;

    [SerializeField]
    private UIWidget pointBonusFrame;

    [SerializeField]
    private UIWidget pointBonusHasNext;

    [SerializeField]
    private UIWidget pointBonusComplete;

    [SerializeField]
    private UIWidget revivalEventEndedNotice;

    [SerializeField]
    private IconBadge pointBonusIconBadge;

    [SerializeField]
    private IconBadge rankingBonusIconBadge;

    [SerializeField]
    private QuestLiveButton liveButton;

    [SerializeField]
    private UIButton questButton;

    [SerializeField]
    private UIButton questButtonGray;

    private RevivalEventResponse response;

    private SsAnimationAsset questUIAnimationAsset;

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        // controllerParameter is dereferenced without a null check, so callers must pass the event
        // id.
        int revivalEventId = controllerParameter.GetValue<int>(ParameterKey.RevivalEventId);
        // The response is stored before completion is signalled, so it is already set when
        // onAppear and PlayBGM run.
        CommunicateServerOnWillAppear(new RevivalEventRequest(revivalEventId), _response => {
            response = _response as RevivalEventResponse;
            completion(ControllerTransitionStatus.Completed);
        }, completion);
    }

    public override void onAppear()
    {
        revivalEventViewModel.BindEntityToView(response.AssetDictionary, response.RevivalEvent);
        revivalEventUserViewModel.BindEntityToView(response.AssetDictionary, response.RevivalEventUser);

        // Exactly one of the two quest buttons is active, depending on QuestButtonEnable.
        GameKit.UIUtil.TrySetActive((MonoBehaviour)questButton, response.QuestButtonEnable);
        GameKit.UIUtil.TrySetActive((MonoBehaviour)questButtonGray, !response.QuestButtonEnable);
        GameKit.UIUtil.TrySetText(revivalEventPeriod, response.RevivalEventPeriodText);

        // 初期化
        GameKit.UIUtil.TrySetActive((MonoBehaviour)pointBonusFrame, false);
        // All four bonus and notice widgets are hidden first, so only the branch chosen below
        // decides what is shown.
        GameKit.UIUtil.TrySetActive((MonoBehaviour)revivalEventEndedNotice, false);
        GameKit.UIUtil.TrySetActive((MonoBehaviour)pointBonusHasNext, false);
        GameKit.UIUtil.TrySetActive((MonoBehaviour)pointBonusComplete, false);

        // The three states exclude each other. A finished challenge shows only the ended notice. A
        // pending next bonus shows the frame, the has-next marker and the bonus data. Otherwise
        // the frame and the complete marker are shown.
        if (response.RevivalEventUser.IsChallengeFinished) {
            GameKit.UIUtil.TrySetActive((MonoBehaviour)revivalEventEndedNotice, true);
        }
        else if (response.NextBonus != null) {
            GameKit.UIUtil.TrySetActive((MonoBehaviour)pointBonusFrame, true);
            GameKit.UIUtil.TrySetActive((MonoBehaviour)pointBonusHasNext, true);
            nextBonusViewModel.BindEntityToView(response.AssetDictionary, response.NextBonus);
        }
        else {
            GameKit.UIUtil.TrySetActive((MonoBehaviour)pointBonusFrame, true);
            GameKit.UIUtil.TrySetActive((MonoBehaviour)pointBonusComplete, true);
        }

        string point_text = "";
        // A count of 3 shows "3". A count of 0 or less leaves the badge text empty.
        if (response.ReceivablePointBonusCount > 0) {
            point_text = response.ReceivablePointBonusCount.ToString();
        }
        pointBonusIconBadge.Text = point_text;

        string ranking_text = "";
        if (response.ReceivableRankingBonusCount > 0) {
            ranking_text = response.ReceivableRankingBonusCount.ToString();
        }
        rankingBonusIconBadge.Text = ranking_text;

        // A new animation asset is built from the ProduceUI path on each appearance and handed to
        // the live button. The button's view then reflects whether a raid live exists.
        questUIAnimationAsset = new SsAnimationAsset();
        questUIAnimationAsset.Initialize(SsAnimationAsset.AnimationPathes.ProduceUI);
        liveButton.Initialize(questUIAnimationAsset);
        liveButton.UpdateView(response.RaidLiveExist);
    }

    public override void PlayBGM()
    {
        // Uses the event's own BGM only when EventInfo exists and its code is non-empty. Otherwise
        // it falls back to the base behaviour.
        if ((response.RevivalEvent.EventInfo != null) && !string.IsNullOrEmpty(response.RevivalEvent.EventInfo.BgmAssetCode)) {
            CommonAudioPlayer.PlayBGM(response.RevivalEvent.EventInfo.BgmAssetCode, 1.0f, true);
        }
        else {
            base.PlayBGM();
        }
    }

    public void OnClickQuest()
    {
        // Asks the server which quest screen is current and routes by the returned controller
        // name. A name matching none of the four branches leaves the screen unchanged.
        CommunicateServer(new QuestCurrentRequest(), Loading.LoadingViewType.Mini, _response => {
            if (_response.AppControllerName == typeof(QuestCategoryListController).Name) {
                var param = CreateControllerParameterAddedReturnAction();
                // A fresh QuestCategory with only its Id set carries this event's quest category
                // to the quest list.
                var questCategory = new QuestCategory();
                questCategory.Id = response.RevivalEvent.EventInfo.QuestCategoryId;
                param.Add(QuestListController.ParameterKey.QuestCategory, questCategory);
                AppApplication.SwitchController<QuestListController>(param);
            }
            else if (_response.AppControllerName == typeof(QuestController).Name) {
                // The QuestController case opens the prepare screen with ShowOpening set to false.
                AppApplication.SwitchController<QuestPrepareController>(new ControllerParameter() {
                    {QuestController.ParameterKey.ShowOpening, false},
                });
            }
            else if (_response.AppControllerName == typeof(QuestBattleAreaController).Name) {
                AppApplication.SwitchController<QuestBattleAreaController>(null);
            }
            else if (_response.AppControllerName == typeof(QuestResultController).Name) {
                AppApplication.SwitchController<QuestResultController>(null);
            }
        });
    }

    public void OnClickLive()
    {
        var param = CreateControllerParameterAddedReturnAction();
        AppApplication.SwitchController<LiveListController>(param);
    }

    public void OnClickStory()
    {
        var param = CreateControllerParameterAddedReturnAction();
        // The Chapter object only carries the id; only chapter.Id is passed on.
        var chapter = new Chapter();
        chapter.Id = response.RevivalEvent.EventInfo.ChapterId;
        param.Add(StoryListController.ParameterKey.ChapterId, chapter.Id);
        AppApplication.SwitchController<StoryListController>(param);
    }

    public void OnClickRule()
    {
        string url = AppLocalization.Dictionary.RevivalEventRuleURL;
        Service<BrowserService>.SharedInstance.OpenURL(url, null, true);
    }

    public void OnClickPointBonus()
    {
        var param = CreateControllerParameterAddedReturnAction();
        // The point and ranking bonus screens use the same controller. They differ only in
        // OriginalType, both scoped to this event's id.
        param.Add(RevivalEventPointBonusesController.ParameterKey.OriginalType, RevivalEventPointBonus.OriginalType.Point);
        param.Add(RevivalEventPointBonusesController.ParameterKey.RevivalEventId, response.RevivalEvent.Id);
        AppApplication.SwitchController<RevivalEventPointBonusesController>(param);
    }

    public void OnClickRankingBonus()
    {
        var param = CreateControllerParameterAddedReturnAction();
        param.Add(RevivalEventPointBonusesController.ParameterKey.OriginalType, RevivalEventPointBonus.OriginalType.Ranking);
        param.Add(RevivalEventPointBonusesController.ParameterKey.RevivalEventId, response.RevivalEvent.Id);
        AppApplication.SwitchController<RevivalEventPointBonusesController>(param);
    }

    public void OnClickPeriod()
    {
        // Shows a modal that can be dismissed and fills it with the user's challenge-days info.
        var modal = this.PresentModalView<RevivalEventPeriodView>(RevivalEventPeriodView.Prefab, true, true);
        modal.Initialize(response.RevivalEventUser.ChallengeDaysInfo);
    }

    public void OnClickFinish()
    {
        var modal = this.PresentModalView<RevivalEventFinishConfirmView>(RevivalEventFinishConfirmView.Prefab, true, true);
        // The finish request is sent only when the confirm view invokes this callback. The screen
        // switches to MyPageController only after the server replies.
        modal.Initialize(response, () => {
            var request = new RevivalEventFinishRequest(response.RevivalEvent.Id);
            CommunicateServer(request, _response_ => {
                AppApplication.SwitchController<MyPageController>();
            });
        });
    }
}
