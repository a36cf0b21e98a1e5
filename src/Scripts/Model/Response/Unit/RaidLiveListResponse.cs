/*
 * Gathers the data for a raid live list: lives, the player's raid live histories, raid lives,
 * discovered users, event info, and any active revival event entry with its period text. Every
 * field is read once in AfterInitialize. Only RevivalEventPeriodText has a public setter, so it is
 * the only field callers can overwrite.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class RaidLiveListResponse : ServerResponse
{
	public List<Live> Lives { get; private set; }
	public List<RaidLiveHistory> RaidLiveHistories { get; private set; }
	public List<RaidLive> RaidLives { get; private set; }
	public List<User> DiscoverUsers { get; private set; }
	public EventInfo Event { get; private set; }
	public RevivalEventUser ActiveRevivalEventUser { get; private set; }
	public string RevivalEventPeriodText { get; set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		Lives = dictionary.ConvertToEntityList<Live>(ValueKey.Lives);
		RaidLiveHistories = dictionary.ConvertToEntityList<RaidLiveHistory>(ValueKey.RaidLiveHistories);
		RaidLives = dictionary.ConvertToEntityList<RaidLive>(ValueKey.RaidLives);
		DiscoverUsers = dictionary.ConvertToEntityList<User>(ValueKey.DiscoverUsers);
		Event = dictionary.ConvertToEntity<EventInfo>(ValueKey.Event);
		ActiveRevivalEventUser = dictionary.ConvertToEntity<RevivalEventUser>(ValueKey.ActiveRevivalEventUser);
		// The period text is read as a raw string, and no formatting is applied here.
		RevivalEventPeriodText = dictionary.Value<string>(ValueKey.RevivalEventPeriodText);
	}
	
	private class ValueKey
	{
		public static readonly string Lives = "lives";
		/// <summary>
		/// The server field carries a user_ prefix that the property name drops.
		/// </summary>
		public static readonly string RaidLiveHistories = "user_raid_live_histories";
		public static readonly string RaidLives = "raid_lives";
		public static readonly string DiscoverUsers = "discover_users";
		public static readonly string Event = "event";
		public static readonly string ActiveRevivalEventUser = "active_revival_event_user";
		public static readonly string RevivalEventPeriodText = "revival_event_period_text";
	}
}
