/*
 * Reads the collaboration event state returned for a quiz answer. This covers the event, the
 * user's event record, whether the answer was correct, an unlocked story, the number of quizzes
 * left and the user's released present stories. Each entry is copied as read.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class CollaboEventAnsweQuizResponse : ServerResponse {
	#region Property

	public CollaboEvent CollaboEvent { get; private set; }

	public CollaboEventUser CollaboEventUser { get; private set; }

	public bool Corrected { get; private set; }

	public Story UnlockedStory { get; private set; }

	public int RemainQuizCount { get; private set; }

	public List<UserReleasedStory> UserReleasedPresentStories { get; private set; }
	#endregion
	
	protected override void AfterInitialize (IDictionary dictionary)
	{
		this.CollaboEvent = dictionary.ConvertToEntity<CollaboEvent>(ValueKey.CollaboEvent);
		this.CollaboEventUser = dictionary.ConvertToEntity<CollaboEventUser>(ValueKey.CollaboEventUser);
		// Corrected and RemainQuizCount are plain value types, so they always hold a value after
		// this call.
		this.Corrected = dictionary.Value<bool> (ValueKey.Corrected);
		// UnlockedStory is read independently of Corrected; nothing here ties the two together.
		this.UnlockedStory = dictionary.ConvertToEntity<Story>(ValueKey.UnlockedStory);
		this.RemainQuizCount = dictionary.Value<int> (ValueKey.RemainQuizCount);
		this.UserReleasedPresentStories = dictionary.ConvertToEntityList<UserReleasedStory> (ValueKey.UserReleasedPresentStories);
	}
	
	#region ValueKey
	
	class ValueKey{
		public static readonly string CollaboEvent					= "collabo_event";
		public static readonly string CollaboEventUser				= "collabo_event_user";
		public static readonly string Corrected						= "corrected";
		public static readonly string UnlockedStory					= "unlocked_story";
		public static readonly string RemainQuizCount				= "remain_quiz_count";
		/// <summary>
		/// The released present stories use the same key name as the presents and event responses.
		/// </summary>
		public static readonly string UserReleasedPresentStories	= "user_released_present_stories";
	}
	
	#endregion
}
