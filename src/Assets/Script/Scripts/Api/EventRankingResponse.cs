/*
 * Reads one page of an event ranking: the event, the player's own entry, the ranked users, paging
 * values, a navigated rank and a list of navigation ranks. AfterInitialize reads each property
 * once from its key.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class EventRankingResponse : ServerResponse
{
	private class ValueKey
	{
		public static readonly string Event = "event";
		public static readonly string EventUser = "event_user";
		public static readonly string Ranking = "ranking";
		public static readonly string Page = "page";
		public static readonly string TotalPageCount = "total_page_count";
		public static readonly string NavigatedRank = "navigated_rank";
		public static readonly string NavigationRanks = "navigation_ranks";
	}
	public EventInfo EventInfo { get; set; }
	public EventUser EventUser { get; set; }
	public List<EventUser> EventUsers { get; set; }
	public int Page { get; set; }
	public int TotalPageCount { get; set; }
	public int NavigatedRank { get; set; }
	public List<int> NavigationRanks { get; set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		EventInfo = dictionary.ConvertToEntity<EventInfo>(ValueKey.Event);
		EventUser = dictionary.ConvertToEntity<EventUser>(ValueKey.EventUser);
		// The ranking key is read into EventUsers. Every row reuses the EventUser entity, so the
		// player's own entry and each row share one type.
		EventUsers = dictionary.ConvertToEntityList<EventUser>(ValueKey.Ranking);
		Page = dictionary.Value<int>(ValueKey.Page);
		TotalPageCount = dictionary.Value<int>(ValueKey.TotalPageCount);
		NavigatedRank = dictionary.Value<int>(ValueKey.NavigatedRank);
		NavigationRanks = dictionary.List<int>(ValueKey.NavigationRanks);
	}
}
