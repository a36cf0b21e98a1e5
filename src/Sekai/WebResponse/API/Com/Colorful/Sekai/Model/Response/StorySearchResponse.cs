	/*
	 * Turns a story search reply into stories, released-story records, all matching ids, unread
	 * ids, a page size and a ticket count. It carries a single PerPage number instead of a
	 * Pagination entity and has no Character. Each value is read on its own from its key.
	 */
	using System.Collections;         
	using System.Collections.Generic;
	using GameKit;
	
	public class StorySearchResponse : ServerResponse
	{
        #region Keys
		private class ValueKey
		{
			public static readonly string Stories = "stories";
			public static readonly string UserReleasedStories = "user_released_stories";
			public static readonly string StoryIds = "story_ids";
			public static readonly string UnreadStoryIds = "unread_story_ids";
			/// <summary>
			/// Read as an int under "per_page"; there is no pagination entity in this reply.
			/// </summary>
			public static readonly string PerPage = "per_page";
			public static readonly string StoryReleaseTicketsCount = "story_release_tickets_count";
		}
        #endregion

		#region 公開メソッド(Public methods)

        public List<Story> Stories { get; private set; }

        public List<UserReleasedStory> UserReleasedStories { get; private set; }

        /// <summary>
        /// Read with List&lt;int&gt; as raw ids, not as entities.
        /// </summary>
        public List<int> StoryIds { get; private set; }

        public List<int> UnreadStoryIds { get; private set; }

        /// <summary>
        /// Page size reported by the server. Nothing here checks it against the length of Stories.
        /// </summary>
        public int PerPage { get; private set; }

        public int StoryReleaseTicketsCount { get; private set; }
		#endregion

        /// <summary>
        /// No maps or asset codes are built, so the order of these reads does not matter.
        /// </summary>
        protected override void AfterInitialize(IDictionary dictionary)
        {
            Stories = dictionary.ConvertToEntityList<Story>(ValueKey.Stories);
            UserReleasedStories = dictionary.ConvertToEntityList<UserReleasedStory>(ValueKey.UserReleasedStories);
            StoryIds = dictionary.List<int>(ValueKey.StoryIds);
            UnreadStoryIds = dictionary.List<int>(ValueKey.UnreadStoryIds);
            PerPage = dictionary.Value<int>(ValueKey.PerPage);
            StoryReleaseTicketsCount = dictionary.Value<int>(ValueKey.StoryReleaseTicketsCount);
        }
	}
