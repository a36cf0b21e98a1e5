/*
 * Reads a page of management stories from the reply: the stories, the player's released-story
 * records, a list of story ids and the page size, each under its key in ValueKey.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using GameKit;

public class ManagementStoryListResponse : ServerResponse
{
	public List<Story> Stories { get; private set; }
	public List<UserReleasedStory> UserReleasedStories { get; private set; }
	public List<int> StoryIds { get; private set; }
	public int PerPage { get; private set; }

	/// <summary>
	/// Each property is read directly, with no reshaping or null handling beyond what the GameKit
	/// conversion helpers do.
	/// </summary>
	protected override void AfterInitialize(IDictionary dictionary)
	{
		Stories = dictionary.ConvertToEntityList<Story>(ValueKey.Stories);
		UserReleasedStories = dictionary.ConvertToEntityList<UserReleasedStory>(ValueKey.UserReleasedStories);
		StoryIds = dictionary.List<int>(ValueKey.StoryIds);
		PerPage = dictionary.Value<int>(ValueKey.PerPage);
	}

	class ValueKey
	{
		public static readonly string Stories = "stories";
		public static readonly string UserReleasedStories = "user_released_stories";
		public static readonly string StoryIds = "story_ids";
		public static readonly string PerPage = "per_page";
	}
}
