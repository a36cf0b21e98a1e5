/*
 * Holds the reply after an event ranking bonus is received: EventInfo under event, EventUser under
 * event_user and an EventRankingBonus under bonus, all read in AfterInitialize. The setters are
 * public.
 */
using System.Collections;
using System.Collections.Generic;

public class EventReciveRankingBonusResponse : ServerResponse
{
	public EventReciveRankingBonusResponse()
	{
	}

	public EventInfo EventInfo {
		get;
		set;
	}

	public EventUser EventUser {
		get;
		set;
	}

	public EventRankingBonus Bonus {
		get;
		set;
	}

	protected override void AfterInitialize(IDictionary dictionary)
	{
		EventInfo = dictionary.ConvertToEntity<EventInfo>(ValueKey.Event);
		EventUser = dictionary.ConvertToEntity<EventUser>(ValueKey.EventUser);
		Bonus = dictionary.ConvertToEntity<EventRankingBonus>(ValueKey.Bonus);
	}
	
	
	private class ValueKey
	{
		public static readonly string Event = "event";
		public static readonly string EventUser = "event_user";
		public static readonly string Bonus = "bonus";
	}
}
