/*
 * Shows the player's progress in a revival event: challenge count, received bonuses against the
 * event total, received stories against the total, and quest, event and mission completion
 * percentages. It also shows the same join-or-unavailable state as the preview screen. Buttons
 * open the bonus list on its Point tab, the story list for the event's chapter (only for
 * participants), the quest progress list, and the rules page in a browser. Joining follows the
 * same confirm-then-switch flow as the preview screen, and all actions read the response fetched
 * in onWillAppear.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class RevivalEventProgressController : AppPrefabController
{
    [SerializeField]
    private RevivalEventViewModel revivalEventViewModel;

    [SerializeField]
    private EventAnnounceViewModel eventAnnounceViewModel;

    [SerializeField]
    private CampaignViewModel campaignViewModel;

    [SerializeField]
    private UILabel joinCountLabel;

    [SerializeField]
    private UILabel bonusReceiveRatio;

    [SerializeField]
    private UILabel storyReceiveRatio;

    [SerializeField]
    private UILabel questsCompletionRate;

    [SerializeField]
    private UILabel eventsCompletionRate;

    [SerializeField]
    private UILabel missionsCompletionRate;

    [SerializeField]
    private NavigationButton joinButton;

    [SerializeField]
    private UIWidget notAvailable;

    private RevivalEventProgressResponse response;

    public static string PrefabDirPath
    {
        get { return "Prefabs/RevivalEvent"; }
    }

    public static string PrefabName
    {
        get { return "RevivalEventProgressController"; }
    }

    public override void onWillAppear(ControllerParameter controllerParameter,
        Action<IControllerTransitionStatus> completion)
    {
        var revivalEventId = controllerParameter.GetValue<int>(ParameterKey.RevivalEventId);

        CommunicateServerOnWillAppear(new RevivalEventProgressRequest(revivalEventId), (ServerResponse _response) =>
        {
            response = _response as RevivalEventProgressResponse;
            completion(ControllerTransitionStatus.Completed);
        }, completion);
    }

    public override void onAppear()
    {
        revivalEventViewModel.BindEntityToView(response.AssetDictionary, response.RevivalEvent);
        eventAnnounceViewModel.BindEntityToView(response.AssetDictionary, response.EventAnnounce);
        campaignViewModel.BindEntityToView(response.AssetDictionary, response.Campaign);

        // Both are hidden first so that exactly one of them ends up visible.
        UIUtil.TrySetActive(joinButton, false);
        UIUtil.TrySetActive(notAvailable, false);

        if (response.ChallengeDaysInfo.NowWithinRevivalEventPeriod)
        {
            joinButton.ChangeText(
                string.Format(AppLocalization.Dictionary.RevivalEventJoinButtonAvailable,
                    response.RequiredCoinsCount));
            UIUtil.TrySetActive(joinButton, true);
        }
        else
        {
            UIUtil.TrySetActive(notAvailable, true);
        }

        UIUtil.TrySetText(joinCountLabel,
            string.Format(AppLocalization.Dictionary.CountFormat, response.RevivalEventUser.ChallengeCount));

        // Ratio of bonuses received to the event's total, e.g. 3 received out of 10 gives
        // RatioFormat filled with 3 and 10.
        UIUtil.TrySetText(bonusReceiveRatio,
            string.Format(AppLocalization.Dictionary.RatioFormat, response.RevivalEventUser.ReceivedBonusCount,
                response.RevivalEvent.PointBonusCount));

        // Story ratio uses counts sent with the response, not ones derived from the user.
        UIUtil.TrySetText(storyReceiveRatio,
            string.Format(AppLocalization.Dictionary.RatioFormat, response.ReceivedStoriesCount,
                response.StoriesCount));

        // When the reply has no user quest category, all three rates show 0%.
        UIUtil.TrySetText(questsCompletionRate,
            string.Format("{0}%",
                response.UserQuestCategory == null ? 0 : response.UserQuestCategory.QuestsCompletionRate));
        UIUtil.TrySetText(eventsCompletionRate,
            string.Format("{0}%",
                response.UserQuestCategory == null ? 0 : response.UserQuestCategory.EventsCompletionRate));
        UIUtil.TrySetText(missionsCompletionRate,
            string.Format("{0}%",
                response.UserQuestCategory == null ? 0 : response.UserQuestCategory.MissionsCompletionRate));
    }

    public override void PlayBGM()
    {
        if (response.EventAnnounce != null)
        {
            CommonAudioPlayer.PlayBGM(response.EventAnnounce.BgmAssetCode);
        }
    }

    /// <summary>
    /// Opens the bonus list explicitly on its Point tab.
    /// </summary>
    public void OnClickPointBonus()
    {
        var param = CreateControllerParameterAddedReturnAction();
        param.Add(RevivalEventPointBonusesController.ParameterKey.RevivalEventId, response.RevivalEvent.Id);
        param.Add(RevivalEventPointBonusesController.ParameterKey.OriginalType,
            RevivalEventPointBonus.OriginalType.Point);
        AppApplication.SwitchController<RevivalEventPointBonusesController>(param);
    }

    public void OnClickEventStory()
    {
        // Non-participants get a dialog and stay on this screen.
        if (!response.IsParticipateEvent)
        {
            ShowDialogView(AppLocalization.Dictionary.RevivalEventProgressNotParticipateEvent);
            return;
        }

        var param = CreateControllerParameterAddedReturnAction();
        // The Chapter object only carries the id; just the id is passed on.
        var chapter = new Chapter();
        chapter.Id = response.RevivalEvent.EventInfo.ChapterId;
        param.Add(StoryListController.ParameterKey.ChapterId, chapter.Id);
        AppApplication.SwitchController<StoryListController>(param);
    }

    public void OnClickQuest()
    {
        var param = CreateControllerParameterAddedReturnAction();
        // The quest progress screen reads the event id under its own key.
        param.Add(RevivalEventQuestProgressController.ParameterKey.RevivalEventId, response.RevivalEvent.Id);
        AppApplication.SwitchController<RevivalEventQuestProgressController>(param);
    }

    public void OnClickJoin()
    {
        if (response.ActiveRevivalEvent == null)
        {
            var revivalEventJoinConfirmView =
                PresentModalView<RevivalEventJoinConfirmView>(RevivalEventJoinConfirmView.Prefab, true, true);
            revivalEventJoinConfirmView.Initialize(response.RequiredCoinsCount, response.RevivalEvent,
                response.AttentionMessage, response.ChallengeDaysInfo,
                () =>
                {
                    var request = new RevivalEventJoinRequest(response.RevivalEvent.Id);
                    CommunicateServer(request, _response =>
                    {
                        // History is cleared before switching, so back on the event screen goes to
                        // MyPage rather than here.
                        ClearTransitionHistory();
                        var param = new ControllerParameter();
                        param.Add(RevivalEventController.ParameterKey.RevivalEventId, response.RevivalEvent.Id);
                        param.BackKeyAction = () => { AppApplication.SwitchController<MyPageController>(); };
                        AppApplication.SwitchController<RevivalEventController>(param, true);
                    });
                });
        }
        else
        {
            var view =
                PresentModalView<RevivalEventJoinAlreadyJoinedView>(RevivalEventJoinAlreadyJoinedView.Prefab, true,
                    true);
            view.Initialize(response.ActiveRevivalEvent);
        }
    }

    public void OnClickRule()
    {
        // The rules link comes from the localization dictionary and opens through the shared
        // BrowserService.
        var link = AppLocalization.Dictionary.RevivalEventRuleURL;
        Service<BrowserService>.SharedInstance.OpenURL(link);
    }

    public class ParameterKey
    {
        public static readonly string RevivalEventId = "RevivalEventId";
    }
}
