/*
 * Holds a quest category id and three completion rates, for events, missions and quests, each read
 * as an int by Initialize from its own key. The constructor takes no arguments and does nothing,
 * so all four properties stay 0 until Initialize runs. Their public setters let other code change
 * them afterwards.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Collections;

using GameKit;

public class UserQuestCategory : IEntity
{
    public UserQuestCategory()
    {
    }
	
    public int CategoryId { get; set; }
    public int EventsCompletionRate { get; set; }
    public int MissionsCompletionRate { get; set; }
    public int QuestsCompletionRate { get; set; }

    private class ValueKey
    {
        public static readonly string CategoryId = "category_id";
        public static readonly string EventsCompletionRate = "events_completion_rate";
        public static readonly string MissionsCompletionRate = "missions_completion_rate";
        public static readonly string QuestsCompletionRate = "quests_completion_rate";
    }
	
    public void Initialize(IDictionary dictionary)
    {
        CategoryId = dictionary.Value<int>(ValueKey.CategoryId);
        EventsCompletionRate = dictionary.Value<int>(ValueKey.EventsCompletionRate);
        MissionsCompletionRate = dictionary.Value<int>(ValueKey.MissionsCompletionRate);
        QuestsCompletionRate = dictionary.Value<int>(ValueKey.QuestsCompletionRate);
    }
}
