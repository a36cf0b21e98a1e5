/*
 * Lists the quests of a revival event's quest category together with the player's progress on
 * each. onWillAppear fetches the data for the event id. onAppear builds the scroll list, sets the
 * header to the announce name and binds the category view.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class RevivalEventQuestProgressController : AppPrefabController
{
    [SerializeField]
    private QuestCategoryViewModel questCategoryViewModel;

    [SerializeField]
    private ListScrollView scrollView;

    [SerializeField]
    private RevivalEventQuestProgressScrollViewItem scrollViewItemPrefab;

    [SerializeField]
    private Header header;

    private RevivalEventQuestProgressResponse response;

    public static string PrefabDirPath
    {
        get { return "Prefabs/RevivalEvent"; }
    }

    public static string PrefabName
    {
        get { return "RevivalEventQuestProgressController"; }
    }

    public override void onWillAppear(ControllerParameter controllerParameter,
        Action<IControllerTransitionStatus> completion)
    {
        var revivalEventId = controllerParameter.GetValue<int>(ParameterKey.RevivalEventId);

        var request = new RevivalEventQuestProgressRequest(revivalEventId);

        CommunicateServerOnWillAppear(request, (ServerResponse _response) =>
        {
            response = _response as RevivalEventQuestProgressResponse;
            completion(ControllerTransitionStatus.Completed);
        }, completion);
    }

    public override void onAppear()
    {
        SetupQuestList();
        header.SetTitle(response.EventAnnounce.Name);
        questCategoryViewModel.SetQuestCategoryAndUserQuestCategory(response.QuestCategory, response.UserQuestCategory,
            response.AssetDictionary);
    }

    private void SetupQuestList()
    {
        var widgets = new List<UIWidget>();
        foreach (var quest in response.Quests)
        {
            // Find gives null when the player has no record for the quest, and the item receives
            // that null.
            var userQuest = response.UserQuests.Find(_userQuest => _userQuest.QuestId == quest.Id);

            // Items are parented under this controller's object.
            var item = GameObjectUtil.CreateGameObject(scrollViewItemPrefab.gameObject, gameObject);
            List<QuestCardEventSummary> cardEventSummaryList = null;
            // Quests with no entry in the summary map get a null summary list.
            if (response.CardEventSummaryMap.ContainsKey(quest.Id))
            {
                cardEventSummaryList = response.CardEventSummaryMap[quest.Id];
            }

            item.GetComponent<RevivalEventQuestProgressScrollViewItem>().Initialize(quest, userQuest,
                cardEventSummaryList);
            widgets.Add(item.GetComponent<UIWidget>());
        }

        // Widgets keep the order of response.Quests.
        scrollView.Initialize(widgets);
    }

    public static class ParameterKey
    {
        public static readonly string RevivalEventId = "RevivalEventId";
    }
}
