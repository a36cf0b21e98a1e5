/*
 * Reads the event ranking bonus list together with the event and the player's event user,
 * converting each from its own key with no further processing.
 */
using System.Collections;
using System.Collections.Generic;

public class EventRankingBonusesResponse : ServerResponse
{
	private class ValueKey
	{
		public static readonly string Event = "event";
		public static readonly string EventUser = "event_user";
		public static readonly string Bonuses = "bonuses";
	}
	public EventInfo EventInfo { get; set; }
	public EventUser EventUser { get; set; }
	public List<RankingBonus> Bonuses { get; set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		EventInfo = dictionary.ConvertToEntity<EventInfo>(ValueKey.Event);
		EventUser = dictionary.ConvertToEntity<EventUser>(ValueKey.EventUser);
		Bonuses = dictionary.ConvertToEntityList<RankingBonus>(ValueKey.Bonuses);
	}
}
