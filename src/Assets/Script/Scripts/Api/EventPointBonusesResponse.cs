/*
 * Reads one page of event point bonuses together with the event, the player's event user and the
 * count of bonuses still receivable. Page and TotalPageCount are taken straight from the reply, so
 * paging is driven by server values rather than computed here.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class EventPointBonusesResponse : ServerResponse
{
	private class ValueKey
	{
		public static readonly string Event = "event";
		public static readonly string EventUser = "event_user";
		public static readonly string ReceivablePointBonusCount = "receivable_point_bonus_count";
		public static readonly string Bonuses = "bonuses";
		public static readonly string Page = "page";
		public static readonly string TotalPageCount = "total_page_count";
	}
	public EventInfo EventInfo { get; set; }
	public EventUser EventUser { get; set; }
	public int ReceivablePointBonusCount { get; private set; }
	public List<PointBonus> Bonuses { get; set; }
	public int Page { get; set; }
	public int TotalPageCount { get; set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		EventInfo = dictionary.ConvertToEntity<EventInfo>(ValueKey.Event);
		EventUser = dictionary.ConvertToEntity<EventUser>(ValueKey.EventUser);
		// ReceivablePointBonusCount is read from its own key, not counted from Bonuses.
		ReceivablePointBonusCount = dictionary.Value<int>(ValueKey.ReceivablePointBonusCount);
		Bonuses = dictionary.ConvertToEntityList<PointBonus>(ValueKey.Bonuses);
		Page = dictionary.Value<int>(ValueKey.Page);
		TotalPageCount = dictionary.Value<int>(ValueKey.TotalPageCount);
	}
}
