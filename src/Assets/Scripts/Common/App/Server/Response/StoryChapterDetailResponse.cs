/*
 * Parses a story chapter's detail reply. It holds the chapter, the user's progress in it, its
 * stories with full and unread id lists, the released stories, the next story to unlock and the
 * release ticket count. After parsing, each story is linked back to the parsed chapter, so later
 * code can reach the chapter from any story.
 */
using System.Collections.Generic;
using GameKit;


public class StoryChapterDetailResponse : ServerResponse  {

	public StoryChapterDetailResponse() {

	}

	public Chapter Chapter { get; private set; }

	public UserChapter UserChapter { get; private set; }

	public List<Story> Stories { get; private set; }
	public List<int> StoryIds { get; private set; }
	public List<int> UnreadStoryIds { get; private set; }
	public List<UserReleasedStory> UserReleasedStories { get; private set; }
	public Story NextUnlockStory { get; private set; }
	public int StoryReleaseTicketsCount { get; private set; }

	protected override void AfterInitialize(System.Collections.IDictionary dictionary)
	{
		this.Chapter = dictionary.ConvertToEntity<Chapter>(ValueKey.Chapter);
		this.UserChapter = dictionary.ConvertToEntity<UserChapter>(ValueKey.UserChapter);
		this.Stories = dictionary.ConvertToEntityList<Story>(ValueKey.Stories);
		this.UserReleasedStories = dictionary.ConvertToEntityList<UserReleasedStory>(ValueKey.UserReleasedStories);
		this.StoryIds = dictionary.List<int>(ValueKey.StoryIds);
		this.UnreadStoryIds = dictionary.List<int>(ValueKey.UnreadStoryIds);
		// NextUnlockStory is a separate parsed object, and the linking loop below leaves its
		// Chapter untouched.
		this.NextUnlockStory = dictionary.ConvertToEntity<Story>(ValueKey.NextUnlockStory);
		this.StoryReleaseTicketsCount = dictionary.Value<int>(ValueKey.StoryReleaseTicketsCount);

		// This loop must run after Chapter is assigned so that every story receives the parsed
		// chapter. Stories is iterated without a null check, so the reply must carry the list.
		foreach (var story in this.Stories) {
			story.Chapter = this.Chapter;
		}
	}
	
	private class ValueKey {
		public static readonly string Chapter = "chapter";
		public static readonly string UserChapter = "user_chapter";
		public static readonly string Stories = "stories";
		public static readonly string UserReleasedStories = "user_released_stories";
		public static readonly string StoryIds = "story_ids";
		public static readonly string UnreadStoryIds = "unread_story_ids";
		public static readonly string NextUnlockStory = "next_unlock_story";
		public static readonly string StoryReleaseTicketsCount = "story_release_tickets_count";
	}
}
