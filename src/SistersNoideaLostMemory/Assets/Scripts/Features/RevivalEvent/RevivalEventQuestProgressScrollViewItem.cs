/*
 * Thin quest-progress row: Initialize passes the quest, the user's progress and the card event
 * summaries straight to the view model.
 */
using System.Collections.Generic;
using UnityEngine;

public class RevivalEventQuestProgressScrollViewItem : MonoBehaviour
{
    [SerializeField]
    UserQuestViewModel userQuestViewModel;

    public void Initialize(Quest quest, UserQuest userQuest, List<QuestCardEventSummary> cardEventSummaries)
    {
        this.userQuestViewModel.SetQuestAndUserQuestAndCardEventSummaries (quest, userQuest, cardEventSummaries); 
    }
}
