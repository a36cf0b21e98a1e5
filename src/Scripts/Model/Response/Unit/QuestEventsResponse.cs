/*
 * Groups a quest, the player's progress on it and its card event summaries. It reads them from the
 * same three key strings that QuestDetailResponse uses for those fields.
 */
using System.Collections;
using System.Collections.Generic;

public class QuestEventsResponse : ServerResponse
{
	/// <summary>
	/// These setters are public, so a caller may replace any of the three after parsing.
	/// </summary>
	public Quest Quest { get; set; }
	public UserQuest UserQuest { get; set; }
	public List<QuestCardEventSummary> CardEventSummaries { get; set; }
	
	protected override void AfterInitialize(IDictionary dictionary)
    {
		Quest = dictionary.ConvertToEntity<Quest>(ValueKey.Quest);
		UserQuest = dictionary.ConvertToEntity<UserQuest>(ValueKey.UserQuest);
		CardEventSummaries = dictionary.ConvertToEntityList<QuestCardEventSummary>(ValueKey.CardEventSummaries);
    }
    
    private class ValueKey
    {
        public static readonly string Quest = "quest";
        public static readonly string UserQuest = "user_quest";
        public static readonly string CardEventSummaries = "card_event_summaries";
    }
}
