/*
 * Dialog view that forwards a quest and the user's quest progress to its view model and closes on
 * the close button.
 */
using UnityEngine;

/// <summary>
/// クエストのミッション一覧 (達成済みには王冠) を表示するダイアログ
/// </summary>
public class QuestMissionInfoView : TweenView
{
    [SerializeField]
    private QuestMissionInfoViewModel questMissionInfoViewModel;

    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Quest/QuestMissionInfoView"); }
    }

    public void SetQuestAndUserQuest(Quest quest, UserQuest userQuest)
    {
        // Skips the update when no view model is assigned.
        if (questMissionInfoViewModel != null)
        {
            questMissionInfoViewModel.SetQuestAndUserQuest(quest, userQuest);
        }
    }

    public void OnClickClose()
    {
        Close();
    }
}
