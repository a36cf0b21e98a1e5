/*
 * Hub screen for a normal event: it shows event and user info, badges for unclaimed bonuses, and
 * buttons leading to quests, story, rules, bonus menus and live. onWillAppear first preloads this
 * screen's assets, then loads the event detail, and completes the transition only after both steps
 * finish. onAppear binds the cached data and toggles widgets by the event's state. Each click
 * handler either opens a modal or switches controllers with a parameter that includes a return
 * action.
 */
using GameKit;
using System.Collections.Generic;
using System;
using UnityEngine;

public class EventNormalController : AppPrefabController
{
    [SerializeField]
    private EventInfoViewModel eventInfoViewModel;
    [SerializeField]
    private EventUserViewModel eventUserViewModel;
    [SerializeField]
    private UIButton questButton;
    [SerializeField]
    private UIButton storyButton;
    [SerializeField]
    private UIButton ruleButton;
    [SerializeField]
    private UIButton rankingBonusButton;
    [SerializeField]
    private IconBadge rankingBonusIconBadge;
    [SerializeField]
    private UIButton pointBonusButton;
    [SerializeField]
    private IconBadge pointBonusIconBadge;
    [SerializeField]
    private QuestLiveButton liveButton;
    [SerializeField]
    private UIWidget nextBonusContainer;
    [SerializeField]
    private UILabel eventEndedMessage;
    [SerializeField]
    private UILabel rankingRestrictedMessage;
    [SerializeField]
    private UILabel rankingLabel;

    private EventInfo eventInfo;
    private EventUser eventUser;
    private Dictionary<string, Asset> assetDictionary;
    private bool raidLiveExist;
    private bool firstAccess;
    private SsAnimationAsset questUIAnimationAsset;

    public class ParameterKey
    {
        public static readonly string EventId = "EventId";
    }

    public static string PrefabDirPath
    {
        get { return "Prefabs/Event/Normal"; }
    }

    public static string PrefabName
    {
        get { return "EventNormalController"; }
    }

    protected override string BGMAssetCode
    {
        get { return PreloadAssetCodes.BGMMain; }
    }

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        var eventId = controllerParameter.GetValue<int>(ParameterKey.EventId);
        // The server request starts only inside the preload callback, so the event data is fetched
        // after the shared assets are ready.
        Service<PreloadAssetService>.SharedInstance.SwitchOnWillAppear(PreloadAssetCodeLists.EventNormal, (_loadedAssets) =>
        {
            CommunicateServerOnWillAppear(new EventDetailRequest(eventId), (ServerResponse _response) =>
            {
                var response = _response as EventDetailResponse;
                eventInfo = response.EventInfo;
                eventUser = response.EventUser;
                assetDictionary = response.AssetDictionary;
                raidLiveExist = response.RaidLiveExist;
                firstAccess = response.FirstAccess;
                // The ranking badge shows the unread text when a ranking reward can be received;
                // otherwise its text is cleared.
                if (response.IsRankingBonusRecievable)
                {
                    rankingBonusIconBadge.Text = AppLocalization.Dictionary.InfoUnreadBadgeText;
                }
                else
                {
                    rankingBonusIconBadge.Text = string.Empty;
                }
                var userNotice = response.UserNotice;
                var pointNoticeCount = userNotice.EventNoticeMap.Get("point");
                pointBonusIconBadge.Text = string.Empty;
                // The point badge shows the notice count only when it is 1 or more; a count of 0
                // leaves the text empty.
                if(1 <= pointNoticeCount)
                {
                    pointBonusIconBadge.Text = pointNoticeCount.ToString();
                }
                
                completion(ControllerTransitionStatus.Completed);
                return;
            }, completion);
            return;
        }, completion);
    }

    public override void onAppear()
    {
        eventInfoViewModel.BindEntityToView(assetDictionary, eventInfo);
        eventUserViewModel.BindEntityToView(assetDictionary, eventUser);
        // A new animation asset is created on each appearance and handed to the live button before
        // its state is set from raidLiveExist.
        questUIAnimationAsset = new SsAnimationAsset();
        questUIAnimationAsset.Initialize(SsAnimationAsset.AnimationPathes.ProduceUI);
        liveButton.Initialize(questUIAnimationAsset);
        liveButton.UpdateView(raidLiveExist);
        // Finished events hide the quest entry and the next-bonus box and show the ended message;
        // nothing is reset here when the event is still running.
        if (eventInfo.IsFinished())
        {
            UIUtil.TrySetActive(questButton, false);
            UIUtil.TrySetActive(nextBonusContainer, false);
            UIUtil.TrySetActive(eventEndedMessage, true);
        }
        if (eventInfo.RankingRestricted)
        {
            UIUtil.TrySetActive(rankingRestrictedMessage, true);
            UIUtil.TrySetActive(rankingLabel, false);
        }
        else
        {
            UIUtil.TrySetActive(rankingRestrictedMessage, false);
            UIUtil.TrySetActive(rankingLabel, true);
        }
        // On the first visit the rule modal opens automatically, after all widgets have been set
        // up.
        if (firstAccess)
        {
            OnClickEventRule();
        }
    }

    public override void PlayBGM()
    {
        // The event's own BGM is used when one is set; otherwise the base class plays its default,
        // which this class sets to the main BGM.
        if (eventInfo != null && !string.IsNullOrEmpty(eventInfo.BgmAssetCode))
        {
            CommonAudioPlayer.PlayBGM(eventInfo.BgmAssetCode, 1.0f, true);
        }
        else
        {
            base.PlayBGM();
        }
    }

    public void OnClickQuest()
    {
        var request = new QuestCurrentRequest();
        CommunicateServer(request, Loading.LoadingViewType.Mini, (ServerResponse _response) =>
        {
            // The server names the quest screen the user should resume, and each name maps to a
            // controller; any name not listed here causes no screen switch.
            if(_response.AppControllerName == typeof(QuestCategoryListController).Name)
            {
                var parameter = CreateControllerParameterAddedReturnAction();
                var questCategory = new QuestCategory();
                // Only the Id is filled in, since the quest category serves as a key for
                // QuestListController.
                questCategory.Id = eventInfo.QuestCategoryId;
                parameter.Add(QuestListController.ParameterKey.QuestCategory, questCategory);
                AppApplication.SwitchController<QuestListController>(parameter);
            }
            else if(_response.AppControllerName == typeof(QuestController).Name)
            {
                // A QuestController answer routes to the prepare screen with the opening turned
                // off.
                AppApplication.SwitchController<QuestPrepareController>(new ControllerParameter
                {
                    { QuestController.ParameterKey.ShowOpening, false },
                });
            }
            else if(_response.AppControllerName == typeof(QuestBattleAreaController).Name)
            {
                AppApplication.SwitchController<QuestBattleAreaController>();
            }
            else if (_response.AppControllerName == typeof(QuestResultController).Name)
            {
                AppApplication.SwitchController<QuestResultController>();
            }
            return;
        });
    }

    public void OnClickStory()
    {
        var parameter = CreateControllerParameterAddedReturnAction();
        // The Chapter object only carries the event's chapter Id, and only that Id is passed on.
        var chapter = new Chapter();
        chapter.Id = eventInfo.ChapterId;
        parameter.Add(StoryListController.ParameterKey.ChapterId, chapter.Id);
        AppApplication.SwitchController<StoryListController>(parameter);
    }

    public void OnClickEventRule()
    {
        var request = new EventRuleRequest(eventInfo.Id);
        CommunicateServer(request, Loading.LoadingViewType.Mini, (ServerResponse _response) =>
        {
            var response = _response as EventRuleResponse;
            var view = PresentModalView<EventRuleView>(EventRuleView.Prefab);
            // The rule page URL comes from a localized format string filled with the event Id.
            var eventRuleURL = string.Format(AppLocalization.Dictionary.EventRuleURLFormat, eventInfo.Id);
            view.Initialize(response.ImageAssetCodes, response.AssetDictionary, eventRuleURL);
            return;
        });
    }

    public void OnClickPointBonus()
    {
        var parameter = CreateControllerParameterAddedReturnAction();
        // Both bonus buttons open the same menu controller with the same event; only MenuType
        // decides which tab it shows.
        parameter[EventNormalMenuController.ParameterKey.EventInfo] = eventInfo;
        parameter[EventNormalMenuController.ParameterKey.MenuType] = BonusMenu.MenuType.PointBonus;
        AppApplication.SwitchController<EventNormalMenuController>(parameter);
    }

    public void OnClickRankingBonus()
    {
        var parameter = CreateControllerParameterAddedReturnAction();
        parameter[EventNormalMenuController.ParameterKey.EventInfo] = eventInfo;
        parameter[EventNormalMenuController.ParameterKey.MenuType] = BonusMenu.MenuType.RankingBonus;
        AppApplication.SwitchController<EventNormalMenuController>(parameter);
    }

    public void OnClickLiveButton()
    {
        var parameter = CreateControllerParameterAddedReturnAction();
        AppApplication.SwitchController<LiveListController>(parameter);
    }
}
