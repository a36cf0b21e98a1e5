/*
 * Reads the reply after receiving a ranking bonus, holding only the event and the player's event
 * user converted from their keys.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class EventReceiveRankingBonusResponse : ServerResponse
{
	private class ValueKey
	{
		public static readonly string Event = "event";
		public static readonly string EventUser = "event_user";
	}
	public EventInfo EventInfo { get; set; }
	public EventUser EventUser { get; set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		EventInfo = dictionary.ConvertToEntity<EventInfo>(ValueKey.Event);
		EventUser = dictionary.ConvertToEntity<EventUser>(ValueKey.EventUser);
	}
}
