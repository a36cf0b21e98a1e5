/*
 * Reads an event detail reply: the event, the player's event user, a user notice and three flags.
 * AfterInitialize fills each property once from its ValueKey entry.
 */
using System.Collections;
using GameKit;

public class EventDetailResponse : ServerResponse
{
	private class ValueKey
	{
		public static readonly string Event = "event";
		public static readonly string EventUser = "event_user";
		public static readonly string UserNotice = "user_notice";
		public static readonly string RaidLiveExist = "raid_live_exist";
		public static readonly string FirstAccess = "first_access";
		public static readonly string IsRankingBonusRecievable = "is_ranking_bonus_receivable";
	}
	public EventInfo EventInfo { get; set; }
	public EventUser EventUser { get; set; }
	public UserNotice UserNotice { get; set; }
	public bool RaidLiveExist { get; set; }
	public bool FirstAccess { get; set; }
	public bool IsRankingBonusRecievable { get; set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		// The event is read from the event key into a property named EventInfo, so the property
		// name and the key name differ.
		EventInfo = dictionary.ConvertToEntity<EventInfo>(ValueKey.Event);
		EventUser = dictionary.ConvertToEntity<EventUser>(ValueKey.EventUser);
		UserNotice = dictionary.ConvertToEntity<UserNotice>(ValueKey.UserNotice);
		// All three flags are read with Value<bool> and assigned directly, with no further checks.
		RaidLiveExist = dictionary.Value<bool>(ValueKey.RaidLiveExist);
		FirstAccess = dictionary.Value<bool>(ValueKey.FirstAccess);
		IsRankingBonusRecievable = dictionary.Value<bool>(ValueKey.IsRankingBonusRecievable);
	}
}
