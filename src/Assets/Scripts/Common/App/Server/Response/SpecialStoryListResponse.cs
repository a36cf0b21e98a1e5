/*
 * Parses a special story campaign's list reply. It holds the stories, the user's released stories,
 * the full and unread story id lists, the campaign name, and the background and BGM asset codes
 * for the screen.
 */
using System.Collections.Generic;
using GameKit;


public class SpecialStoryListResponse : ServerResponse {
	public SpecialStoryListResponse() {

	}

	public List<Story> Stories { get; private set; }
	public List<UserReleasedStory> UserReleasedStories { get; private set; }
	public List<int> StoryIds { get; private set; }
	public List<int> UnreadStoryIds { get; private set; }
	public string CampaignName { get; private set; }

	public string BackgroundAssetCode { get; private set; }
	public string BgmAssetCode { get; private set; }

	protected override void AfterInitialize(System.Collections.IDictionary dictionary) {
		this.Stories = dictionary.ConvertToEntityList<Story>(ValueKey.Stories);
		this.UserReleasedStories = dictionary.ConvertToEntityList<UserReleasedStory>(ValueKey.UserReleasedStories);
		// Both id lists are read as plain ints, separate from the Story entities. Nothing here
		// cross-checks them against Stories, so any matching is left to callers.
		this.StoryIds = dictionary.List<int>(ValueKey.StoryIds);
		this.UnreadStoryIds = dictionary.List<int>(ValueKey.UnreadStoryIds);
		this.CampaignName = dictionary.Value<string>(ValueKey.CampaignName);

		// The asset codes are kept as plain strings and are not added to LazyAssetCodes, so
		// loading them is left to whoever reads these properties.
		this.BackgroundAssetCode = dictionary.Value<string>(ValueKey.BackgroundAssetCode);
		this.BgmAssetCode = dictionary.Value<string>(ValueKey.BgmAssetCode);
	}
	
	private class ValueKey {
		public static readonly string Stories = "stories";
		public static readonly string UserReleasedStories = "user_released_stories";
		public static readonly string StoryIds = "story_ids";
		public static readonly string UnreadStoryIds = "unread_story_ids";
		public static readonly string CampaignName = "campaign_name";
		public static readonly string BackgroundAssetCode = "background_asset_code";
		public static readonly string BgmAssetCode = "bgm_asset_code";
	}
}
