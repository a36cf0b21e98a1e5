/*
 * Shows the quests of one category and opens the detail screen for whichever quest the player
 * taps. onWillAppear sends the category id in a QuestListRequest, keeps the response with its
 * quest and user-quest lists, binds the user and category views, and only then completes the
 * transition. onAppear builds one scroll item per quest from that stored data, so it depends on
 * onWillAppear having succeeded first. It also runs a tutorial tap guide on the first item and
 * switches to a revival-event message when the event's challenge period is not current.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class QuestListController : AppPrefabController
{
    /// <summary>
    /// Keys under which callers put values into this screen's ControllerParameter; the
    /// QuestCategory and UserQuestCategory keys are simply the type names.
    /// </summary>
    public class ParameterKey
    {
        public static readonly string AssetDictionary = "AssetDictionary";
        public static readonly string QuestCategory = typeof (QuestCategory).Name;
        public static readonly string UserQuestCategory = typeof (UserQuestCategory).Name;
    }

    [SerializeField]
    private QuestCategoryViewModel questCategoryViewModel;

    [SerializeField]
    private UISprite revivalEventMark;

    [SerializeField]
    private NavigationButton revivalEventPeriodButton;

    [SerializeField]
    private UserViewModel userViewModel;

    [SerializeField]
    private GKUIScrollView questListScrollView;

    [SerializeField]
    private GKUILayer listLayer;

    [SerializeField]
    private UILabel messsage;

    /// <summary>
    /// Kept from onWillAppear so that OnClickGoButton can pass the same category and asset
    /// dictionary on to the detail screen.
    /// </summary>
    private ControllerParameter controllerParameter;

    /// <summary>
    /// Set in onWillAppear and read later by onAppear and OnClickPeriod.
    /// </summary>
    private QuestListResponse listResponse;

    private List<Quest> quests;

    private List<UserQuest> userQuests;

    public static string PrefabDirPath
    {
        get { return "Prefabs/QuestList"; }
    }

    public static string PrefabName
    {
        get { return "QuestListController"; }
    }

    protected override string BGMAssetCode
    {
        get { return PreloadAssetCodes.BGMMain; }
    }

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        this.controllerParameter = controllerParameter;
        // Only the category id goes into the request; the full category object is read from the
        // parameter again in OnClickGoButton.
        var questCategoryId = controllerParameter.GetValue<QuestCategory>(ParameterKey.QuestCategory).Id;
        var request         = new QuestListRequest(questCategoryId);
        CommunicateServerOnWillAppear(request, _response => {
            listResponse = _response as QuestListResponse;

            quests     = listResponse.Quests;
            userQuests = listResponse.UserQuests;

            userViewModel.BindEntityToView(Service<UserService>.SharedInstance.User);
            questCategoryViewModel.SetQuestCategoryAndUserQuestCategory(listResponse.QuestCategory,
                                                                        listResponse.UserQuestCategory,
                                                                        listResponse.AssetDictionary);

            // The transition is completed only after both view models are bound, so the screen
            // never appears with empty views.
            completion(ControllerTransitionStatus.Completed);
        }, completion);
    }

    public override void onAppear()
    {
        SetUpQuestList();

        // While the Quest tutorial checkpoint is not yet passed, history is cleared and a tap
        // guide is shown over the first item. The guide's callback runs that item's own onClick,
        // which opens the detail screen for the first quest exactly as a normal tap would. This
        // step needs at least one quest in the list, because it reads index 0.
        if (!TutorialConductor.IsPassedCheckPoint(TutorialConductor.CheckPointType.Quest))
        {
            ClearTransitionHistory();
            var item = questListScrollView.ScrollViewItems[0].GetComponent<QuestListScrollViewItem>();

            TutorialConductor.ViewTapGuide(item, _view => item.onClick(item));
        }

        // The revival mark follows the category flag. The message and period button start hidden
        // and are shown only by the block below.
        UIUtil.TrySetActive(revivalEventMark, listResponse.QuestCategory.IsRevival);
        UIUtil.TrySetActive(messsage, false);
        UIUtil.TrySetActive(revivalEventPeriodButton, false);

        // All three conditions must hold: the category is a revival one, the response has an
        // active revival event user, and now is outside that user's challenge period. In that case
        // the list is hidden and the message and period button are shown. If
        // ActiveRevivalEventUser is null, the list stays visible.
        if (listResponse.QuestCategory.IsRevival
            && listResponse.ActiveRevivalEventUser != null
            && !listResponse.ActiveRevivalEventUser.IsNowWithinChallengePeriod)
        {
            UIUtil.TrySetActive(listLayer, false);
            UIUtil.TrySetActive(messsage, true);
            UIUtil.TrySetText(messsage, AppLocalization.Dictionary.RevivalEventStartQuestInOnlyRevivalEventPeriod);
            UIUtil.TrySetActive(revivalEventPeriodButton, true);
        }
    }

    /// <summary>
    /// Instantiates the scroll view's item prefab under the scroll view once for each quest, in
    /// response order. The list is handed to Initialize in a single call.
    /// </summary>
    private void SetUpQuestList()
    {
        var scrollViewItems = new List<ScrollViewItem>();

        foreach (var quest in quests)
        {
            var go = GameObjectUtil.CreateGameObject(questListScrollView.ScrollViewItemPrefab,
                                                     questListScrollView.gameObject);

            var userQuestViewModel = go.GetComponent<UserQuestViewModel>();
            // Each view model gets its own quest along with the whole userQuests list.
            userQuestViewModel.SetQuestAndUserQuests(quest, userQuests);

            var item = go.GetComponent<QuestListScrollViewItem>();
            // The lambda reads Quest and UserQuest from this iteration's view model when tapped,
            // so each item opens its own quest.
            item.onClick = _scrollViewItem => OnClickGoButton(userQuestViewModel.Quest, userQuestViewModel.UserQuest);

            scrollViewItems.Add(item);
        }

        questListScrollView.Initialize(scrollViewItems);
    }

    /// <summary>
    /// The quest id comes from the tapped item. The category and asset dictionary are copied from
    /// this screen's incoming parameter, not from listResponse. The parameter also carries the
    /// return action and a flag to keep stopped audio assets.
    /// </summary>
    private void OnClickGoButton(Quest quest, UserQuest userQuest)
    {
        var parameter = CreateControllerParameterAddedReturnAction();
        parameter.Add(QuestDetailController.ParameterKey.QuestId, quest.Id);
        parameter.Add(QuestDetailController.ParameterKey.QuestCategory,
                      controllerParameter.GetValue<QuestCategory>(ParameterKey.QuestCategory));
        parameter.Add(QuestDetailController.ParameterKey.AssetDictionary,
                      controllerParameter.GetValue<Dictionary<string, Asset>>(ParameterKey.AssetDictionary));
        parameter.Add(AppPrefabController.ParameterKey.IsKeepStoppedAudioAssets, true);

        AppApplication.SwitchController<QuestDetailController>(parameter);
    }

    /// <summary>
    /// The period button is made visible only when ActiveRevivalEventUser is non-null, so its
    /// ChallengeDaysInfo is available whenever this runs.
    /// </summary>
    public void OnClickPeriod()
    {
        var modal = PresentModalView<RevivalEventPeriodView>(RevivalEventPeriodView.Prefab);
        modal.Initialize(listResponse.ActiveRevivalEventUser.ChallengeDaysInfo);
    }

    public void OnClickSetting()
    {
        var parameter = CreateControllerParameterAddedReturnAction();
        // The settings screen is told it was reached from the quest-detail flow.
        parameter.Add(AppSettingController.ParameterKey.FromQuestDetailScene, true);
        AppApplication.SwitchController<AppSettingController>(parameter);
    }
}
