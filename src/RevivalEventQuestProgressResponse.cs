/*
 * Builds a quest-progress snapshot from a server dictionary. AfterInitialize converts the event,
 * announce, category, user category, quests and user quests by their keys. SetCardEventSummaryMap
 * then turns the nested card summary object into an int-keyed map. Every property except
 * CardEventSummaryMap has a private setter.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class RevivalEventQuestProgressResponse : ServerResponse
{
	#region property
	public RevivalEvent RevivalEvent { get; private set; }
	public EventAnnounce EventAnnounce { get; private set; }
	public QuestCategory QuestCategory { get; private set; }
	public UserQuestCategory UserQuestCategory { get; private set; }
	public List<Quest> Quests { get; private set; }
	public List<UserQuest> UserQuests { get; private set; }
	/// <summary>
	/// Left unassigned when the response has no card_event_summary_map object; otherwise keyed by
	/// the parsed numeric key.
	/// </summary>
	public Dictionary<int, List<QuestCardEventSummary>> CardEventSummaryMap { get; set; }
	#endregion

	#region initialize
	#region key
	class ValueKey
	{
		public static readonly string RevivalEvent = "revival_event";
		public static readonly string EventAnnounce = "event_announce";
		public static readonly string QuestCategory = "quest_category";
		public static readonly string UserQuestCategory = "user_quest_category";
		public static readonly string Quests = "quests";
		public static readonly string UserQuests = "user_quests";
		public static readonly string CardEventSummaryMap = "card_event_summary_map";
	}
	#endregion

	protected override void AfterInitialize(IDictionary dictionary)
	{
		this.RevivalEvent = dictionary.ConvertToEntity<RevivalEvent>(ValueKey.RevivalEvent);
		this.EventAnnounce = dictionary.ConvertToEntity<EventAnnounce>(ValueKey.EventAnnounce);
		this.QuestCategory = dictionary.ConvertToEntity<QuestCategory>(ValueKey.QuestCategory);
		this.UserQuestCategory = dictionary.ConvertToEntity<UserQuestCategory>(ValueKey.UserQuestCategory);
		this.Quests = dictionary.ConvertToEntityList<Quest>(ValueKey.Quests);
		this.UserQuests = dictionary.ConvertToEntityList<UserQuest>(ValueKey.UserQuests);
		SetCardEventSummaryMap(dictionary);
	}
	#endregion

	private void SetCardEventSummaryMap(IDictionary dictionary)
	{
		// The non-generic IDictionary indexer yields null for an absent key, which skips the whole
		// map. A value that is not an IDictionary makes the cast throw.
		var map = (IDictionary)dictionary[ValueKey.CardEventSummaryMap];
		if (map != null)
		{
			this.CardEventSummaryMap = new Dictionary<int, List<QuestCardEventSummary>>();
			foreach (var key in map.Keys)
			{
				var summaries = new List<QuestCardEventSummary>();
				// Each map value must be a list of dictionaries, and each entry converts to one
				// QuestCardEventSummary in list order.
				foreach (IDictionary _summary in (IList)map[key])
				{
					summaries.Add(_summary.ConvertToEntity<QuestCardEventSummary>());
				}
				// Keys arrive as strings, so "12" becomes 12. A non-numeric key throws
				// FormatException, and two keys that parse to the same int, such as "7" and "07",
				// make Add throw.
				this.CardEventSummaryMap.Add(int.Parse((string)key), summaries);
			}
		}
	}
}
