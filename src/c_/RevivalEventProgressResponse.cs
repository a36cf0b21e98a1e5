/*
 * Maps the revival event progress payload. It holds the same fields as the preview response plus
 * the user's event state, story counts, quest category progress and a participation flag.
 * AfterInitialize reads each key once and derives no values, so each property mirrors the server
 * field named by its ValueKey. All setters are private, so values are set only during
 * initialization.
 */
using System.Collections;
using GameKit;

public class RevivalEventProgressResponse : ServerResponse
{
	#region property
	public RevivalEvent RevivalEvent { get; private set; }
	public RevivalEventUser RevivalEventUser { get; private set; }
	/// <summary>
	/// Read from active_revival_event, a different key from RevivalEvent, so it can hold a
	/// different event from the one being shown.
	/// </summary>
	public RevivalEvent ActiveRevivalEvent { get; private set; }
	public EventAnnounce EventAnnounce { get; private set; }
	public Campaign Campaign { get; private set; }
	public int RequiredCoinsCount { get; private set; }
	public RevivalEventChallengeDaysInfo ChallengeDaysInfo { get; private set; }
	public string AttentionMessage { get; private set; }
	/// <summary>
	/// StoriesCount and ReceivedStoriesCount come from separate keys. Any remainder, such as 3 for
	/// 10 and 7, is left for callers to compute.
	/// </summary>
	public int StoriesCount { get; private set; }
	public int ReceivedStoriesCount { get; private set; }
	public UserQuestCategory UserQuestCategory { get; private set; }
	public bool IsParticipateEvent { get; private set; }
	#endregion

	#region initialize
	#region key
	/// <summary>
	/// Key strings must match the server field names exactly; changing a constant changes which
	/// field is read.
	/// </summary>
	class ValueKey
	{
		public static readonly string RevivalEvent = "revival_event";
		public static readonly string RevivalEventUser = "revival_event_user";
		public static readonly string ActiveRevivalEvent = "active_revival_event";
		public static readonly string EventAnnounce = "event_announce";
		public static readonly string Campaign = "campaign";
		public static readonly string RequiredCoinsCount = "required_coins_count";
		public static readonly string ChallengeDaysInfo = "challenge_days_info";
		public static readonly string AttentionMessage = "attention_message";
		public static readonly string StoriesCount = "stories_count";
		public static readonly string ReceivedStoriesCount = "received_stories_count";
		public static readonly string UserQuestCategory = "user_quest_category";
		public static readonly string IsParticipateEvent = "is_participate_event";
	}
	#endregion

	protected override void AfterInitialize(IDictionary dictionary)
	{
		this.RevivalEvent = dictionary.ConvertToEntity<RevivalEvent>(ValueKey.RevivalEvent);
		this.RevivalEventUser = dictionary.ConvertToEntity<RevivalEventUser>(ValueKey.RevivalEventUser);
		this.ActiveRevivalEvent = dictionary.ConvertToEntity<RevivalEvent>(ValueKey.ActiveRevivalEvent);
		this.EventAnnounce = dictionary.ConvertToEntity<EventAnnounce>(ValueKey.EventAnnounce);
		this.Campaign = dictionary.ConvertToEntity<Campaign>(ValueKey.Campaign);
		this.RequiredCoinsCount = dictionary.Value<int>(ValueKey.RequiredCoinsCount);
		this.ChallengeDaysInfo = dictionary.ConvertToEntity<RevivalEventChallengeDaysInfo>(ValueKey.ChallengeDaysInfo);
		this.AttentionMessage = dictionary.Value<string>(ValueKey.AttentionMessage);
		this.StoriesCount = dictionary.Value<int>(ValueKey.StoriesCount);
		this.ReceivedStoriesCount = dictionary.Value<int>(ValueKey.ReceivedStoriesCount);
		this.UserQuestCategory = dictionary.ConvertToEntity<UserQuestCategory>(ValueKey.UserQuestCategory);
		this.IsParticipateEvent = dictionary.Value<bool>(ValueKey.IsParticipateEvent);
	}
	#endregion
}
