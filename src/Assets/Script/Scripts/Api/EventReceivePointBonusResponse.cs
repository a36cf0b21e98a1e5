/*
 * Reads the reply after receiving an event point bonus: the updated event and player state, the
 * number of point bonuses still receivable, and a Story read from the unlocked story key.
 * AfterInitialize only converts these values and adds no lazy asset codes.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class EventReceivePointBonusResponse : ServerResponse
{
	private class ValueKey
	{
		public static readonly string Event = "event";
		public static readonly string EventUser = "event_user";
		public static readonly string ReceivablePointBonusCount = "receivable_point_bonus_count";
		public static readonly string UnlockedStory = "unlocked_story";
	}
	public EventInfo EventInfo { get; set; }
	public EventUser EventUser { get; set; }
	public int ReceivablePointBonusCount { get; private set; }
	public Story UnlockedStory { get; set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		EventInfo = dictionary.ConvertToEntity<EventInfo>(ValueKey.Event);
		EventUser = dictionary.ConvertToEntity<EventUser>(ValueKey.EventUser);
		ReceivablePointBonusCount = dictionary.Value<int>(ValueKey.ReceivablePointBonusCount);
		UnlockedStory = dictionary.ConvertToEntity<Story>(ValueKey.UnlockedStory);
	}
}
