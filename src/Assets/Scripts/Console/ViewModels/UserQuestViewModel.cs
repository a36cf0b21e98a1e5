/*
 * Shows one quest row: name, AP, a new or clear mark, a lock state for disabled quests, mission
 * trophies and card event badges. Each Set method stores the quest data and calls Reload, which
 * redraws everything from Quest, UserQuest and CardEventSummaries. CardEventSummaries is set only
 * by the three-argument method and is otherwise kept from earlier calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class UserQuestViewModel : MonoBehaviour
{
    [SerializeField]
    UILabel name;

    [SerializeField]
    UILabel ap;

    [SerializeField]
    UISprite newMark;

    [SerializeField]
    UISprite clearMark;

    [SerializeField]
    UISprite perfectMark;

    [SerializeField]
    List<UISprite> missionTrophies;

    [SerializeField]
    List<GameObject> eventBadgeBases;

    [SerializeField]
    List<UISprite> eventBadges;

    [SerializeField]
    UISprite lockMark;

    [SerializeField]
    UIButton button;

    public Quest Quest { get; set; }

    public UserQuest UserQuest { get; set; }

    public List<QuestCardEventSummary> CardEventSummaries { get; set; }

    public void SetQuestAndUserQuest(Quest quest, UserQuest userQuest)
    {
        this.Quest = quest;
        this.UserQuest = userQuest;
        Reload();
    }

    /// <summary>
    /// Takes the first user quest whose QuestId equals quest.Id. With no match, UserQuest becomes
    /// null and Reload throws at the Clear check.
    /// </summary>
    public void SetQuestAndUserQuests(Quest quest, List<UserQuest> userQuests)
    {
        UserQuest targetUserQuest = null;
        foreach (var userQuest in userQuests)
        {
            if (quest.Id == userQuest.QuestId)
            {
                targetUserQuest = userQuest;
                break;
            }
        }

        SetQuestAndUserQuest(quest, targetUserQuest);
    }

    public void SetQuestAndUserQuestAndCardEventSummaries(Quest quest, UserQuest userQuest, List<QuestCardEventSummary> cardEventSummaries)
    {
        // Summaries are stored before SetQuestAndUserQuest because that call runs Reload, which
        // reads them.
        this.CardEventSummaries = cardEventSummaries;
        SetQuestAndUserQuest(quest, userQuest);
    }

    public void Reload()
    {
        GameKit.UIUtil.TrySetText(this.name, this.Quest.Name);
        GameKit.UIUtil.TrySetText(this.ap, this.Quest.Ap);

        // Both marks start hidden so the branches below show at most one of them.
        GameKit.UIUtil.TrySetActive(this.newMark, false);
        GameKit.UIUtil.TrySetActive(this.clearMark, false);

        if (!this.UserQuest.Clear)
        {
            GameKit.UIUtil.TrySetActive(this.newMark, true);
            // This runs only when a button is assigned and the quest is disabled: the name moves
            // to x = 30, the lock shows, the new mark hides again and the button is disabled. The
            // lock and name position are not touched otherwise.
            if (this.button != null && !this.Quest.Enable)
            {
                var nameTransformPosition = name.transform.localPosition;
                nameTransformPosition.x = 30f;
                name.transform.localPosition = nameTransformPosition;
                GameKit.UIUtil.TrySetActive(this.lockMark, !this.Quest.Enable);
                GameKit.UIUtil.TrySetActive(this.newMark, this.Quest.Enable);
                this.button.isEnabled = this.Quest.Enable;
            }
        }
        else
        {
            GameKit.UIUtil.TrySetActive(this.clearMark, true);
            for (int i = 0; i < this.Quest.Missions.Count; i++)
            {
                QuestMission mission = this.Quest.Missions[i];

                // A mission missing from CompletedMissionMap leaves its trophy as it was.
                // missionTrophies needs an entry for each mission index that gets looked up.
                if (this.UserQuest.CompletedMissionMap.ContainsKey(mission.Id))
                {
                    missionTrophies[i].SetActive(this.UserQuest.CompletedMissionMap[mission.Id]);
                }
            }
        }

        // カードイベント表示
        if (this.CardEventSummaries == null)
        {
            foreach (var cardEventBadgeBase in eventBadgeBases)
            {
                GameKit.UIUtil.TrySetActive(cardEventBadgeBase, false);
            }
        }
        else
        {
            // Base i is visible only when summary i exists. With three bases and two summaries,
            // bases 0 and 1 show and base 2 hides.
            for (int i = 0; i < eventBadgeBases.Count; i++)
            {
                GameKit.UIUtil.TrySetActive(eventBadgeBases[i], (i < this.CardEventSummaries.Count));
            }

            for (int i = 0; i < this.CardEventSummaries.Count; i++)
            {
                QuestCardEventSummary cardEventSummary = this.CardEventSummaries[i];
                // Badge i follows the Clear flag of that event in CardEventInfoMap. Summaries
                // beyond the badge list, or absent from the map, are skipped.
                if (this.UserQuest.CardEventInfoMap.ContainsKey(cardEventSummary.Id) && i < eventBadges.Count)
                {
                    GameKit.UIUtil.TrySetActive(eventBadges[i], this.UserQuest.CardEventInfoMap[cardEventSummary.Id].Clear);
                }
            }
        }
    }
}
