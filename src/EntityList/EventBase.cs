/*
 * Fills an event record from a dictionary. The keys in ValueKey are read into typed properties,
 * the asset map becomes a nested entity, and the virtual AfterInitialize hook runs once all values
 * are in place. Besides the created and updated stamps, the event carries three times for its
 * window: began, ended and display finished.
 */
using System;
using System.Collections;
using GameKit;

public class EventBase : IEntity
{
	protected class ValueKey
	{
		public static readonly string Id = "id";
		public static readonly string Name = "name";
		public static readonly string Description = "description";
		public static readonly string BeganAt = "began_at";
		public static readonly string EndedAt = "ended_at";
		public static readonly string DisplayFinishedAt = "display_finished_at";
		public static readonly string AssetCodeMap = "asset_code_map";
		public static readonly string CreatedAt = "created_at";
		public static readonly string UpdatedAt = "updated_at";
		public static readonly string ChapterId = "chapter_id";
		public static readonly string QuestCategoryId = "quest_category_id";
	}

	public int Id
	{
		get;
		set;
	}

	public string Name
	{
		get;
		set;
	}

	public string Description
	{
		get;
		set;
	}

	public DateTime BeganAt
	{
		get;
		set;
	}

	public DateTime EndedAt
	{
		get;
		set;
	}

	public DateTime DisplayFinishedAt
	{
		get;
		set;
	}

	public AssetCodeMap AssetCodeMap
	{
		get;
		set;
	}

	public DateTime CreatedAt
	{
		get;
		set;
	}

	public DateTime UpdatedAt
	{
		get;
		set;
	}

	public int ChapterId
	{
		get;
		set;
	}

	public int QuestCategoryId
	{
		get;
		set;
	}

	public void Initialize(IDictionary dictionary)
	{
		Id = dictionary.Value<int>(ValueKey.Id);
		Name = dictionary.Value<string>(ValueKey.Name);
		Description = dictionary.Value<string>(ValueKey.Description);
		BeganAt = dictionary.Value<DateTime>(ValueKey.BeganAt);
		EndedAt = dictionary.Value<DateTime>(ValueKey.EndedAt);
		// DisplayFinishedAt is read separately from EndedAt, and nothing here checks how the three
		// window times relate to each other.
		DisplayFinishedAt = dictionary.Value<DateTime>(ValueKey.DisplayFinishedAt);
		AssetCodeMap = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
		CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
		UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
		ChapterId = dictionary.Value<int>(ValueKey.ChapterId);
		QuestCategoryId = dictionary.Value<int>(ValueKey.QuestCategoryId);
		// This runs after ChapterId and QuestCategoryId too, so overrides see the full record.
		AfterInitialize(dictionary);
	}

	protected virtual void AfterInitialize(IDictionary dictionary)
	{
	}
}
