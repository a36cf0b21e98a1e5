/*
 * Collects a user's notice counters from a dictionary. These are a last-read time for info, counts
 * of presents, unread main and sub stories and rookie missions, an unlock story id, and two nested
 * maps built with ConvertToEntity. Unlike most sibling entities it carries no updated or created
 * timestamps. AfterInitialize runs once all fields are set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// UserNoticeBaseのBase Class
/// テンプレートに基づいて生成されているため変更しないでください。
/// </summary>
public class UserNoticeBase : IEntity
{
	/// <summary>
	/// These keys are protected so an AfterInitialize override can read the same entries. Each
	/// string matches its like-named property.
	/// </summary>
	protected class ValueKey
	{
		public static readonly string UserId = "user_id";
		public static readonly string InfoLatestReadedAt = "info_latest_readed_at";
		public static readonly string PresentsCount = "presents_count";
		public static readonly string UnreadMainStoriesCount = "unread_main_stories_count";
		public static readonly string UnreadSubStoriesCount = "unread_sub_stories_count";
		public static readonly string UnlockStoryId = "unlock_story_id";
		public static readonly string RookieMissionsCount = "rookie_missions_count";
		public static readonly string CharacterLoveNoticeMap = "character_love_notice_map";
		public static readonly string EventNoticeMap = "event_notice_map";
	}

	#region Properties

	public string UserId { get; set; }
	public DateTime InfoLatestReadedAt { get; set; }
	public int PresentsCount { get; set; }
	public int UnreadMainStoriesCount { get; set; }
	public int UnreadSubStoriesCount { get; set; }
	public int UnlockStoryId { get; set; }
	public int RookieMissionsCount { get; set; }
	public CharacterLoveNoticeMap CharacterLoveNoticeMap { get; set; }
	public EventNoticeMap EventNoticeMap { get; set; }
	#endregion

	#region IEntity Interface

	public void Initialize(IDictionary dictionary)
	{
		UserId = dictionary.Value<string>(ValueKey.UserId);
		// InfoLatestReadedAt is the only DateTime in this entity. The remaining scalars are int
		// counts or an id.
		InfoLatestReadedAt = dictionary.Value<DateTime>(ValueKey.InfoLatestReadedAt);
		PresentsCount = dictionary.Value<int>(ValueKey.PresentsCount);
		UnreadMainStoriesCount = dictionary.Value<int>(ValueKey.UnreadMainStoriesCount);
		UnreadSubStoriesCount = dictionary.Value<int>(ValueKey.UnreadSubStoriesCount);
		UnlockStoryId = dictionary.Value<int>(ValueKey.UnlockStoryId);
		RookieMissionsCount = dictionary.Value<int>(ValueKey.RookieMissionsCount);
		// The character-love and event notice entries are nested values, so each is converted into
		// its own map entity rather than read as a scalar.
		CharacterLoveNoticeMap = dictionary.ConvertToEntity<CharacterLoveNoticeMap>(ValueKey.CharacterLoveNoticeMap);
		EventNoticeMap = dictionary.ConvertToEntity<EventNoticeMap>(ValueKey.EventNoticeMap);
		// AfterInitialize is reached only after both maps are assigned.
		AfterInitialize(dictionary);
	}
	protected virtual void AfterInitialize(IDictionary dictionary){}
	#endregion
}
