/*
 * Thin view that forwards a user quest and its card event summaries to its serialized view model,
 * with its prefab available through Resources.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestEventProgressView : TweenView
{
    [SerializeField] QuestEventProgressViewModel questEventProgressViewModel = null;

    public static GameObject Prefab
    {
        // リソースからロードできるように
        get { return Resources.Load<GameObject>("Prefabs/Quest/QuestEventProgressView"); }
    }

    public void SetUserQuestAndCardEventSummaries(UserQuest userQuest, List<QuestCardEventSummary> summaries)
    {
        questEventProgressViewModel.SetUserQuestAndCardEventSummaries(userQuest, summaries);
    }
}
