/*
 * Reads a collaboration event, the user's event record, an unlocked story, the user's released
 * present stories and a BGM entry from a server response. AfterInitialize copies each entry as
 * read.
 */
using System.Collections;
using System.Collections.Generic;

public class CollaboEventResponse : ServerResponse {
	#region Property

	public CollaboEvent CollaboEvent { get; private set; }

	public CollaboEventUser CollaboEventUser { get; private set; }

	public Story UnlockedStory { get; private set; }

	public List<UserReleasedStory> UserReleasedPresentStories { get; private set; }

	/// <summary>
	/// Unlike the other properties, Bgm has a public setter, so code outside this class can replace
	/// it after parsing.
	/// </summary>
	public Bgm Bgm { get; set; }
	#endregion

	protected override void AfterInitialize (IDictionary dictionary)
	{
		this.CollaboEvent = dictionary.ConvertToEntity<CollaboEvent>(ValueKey.CollaboEvent);
		this.CollaboEventUser = dictionary.ConvertToEntity<CollaboEventUser>(ValueKey.CollaboEventUser);
		this.UnlockedStory = dictionary.ConvertToEntity<Story>(ValueKey.UnlockedStory);
		this.UserReleasedPresentStories = dictionary.ConvertToEntityList<UserReleasedStory> (ValueKey.UserReleasedPresentStories);
		// Read last, independently of the event entries above.
		this.Bgm = dictionary.ConvertToEntity<Bgm>(ValueKey.Bgm);
	}

	#region ValueKey

	class ValueKey{
		public static readonly string CollaboEvent							= "collabo_event";
		public static readonly string CollaboEventUser						= "collabo_event_user";
		public static readonly string UnlockedStory							= "unlocked_story";
		public static readonly string UserReleasedPresentStories			= "user_released_present_stories";
		public static readonly string Bgm									= "bgm";
	}

	#endregion
}
