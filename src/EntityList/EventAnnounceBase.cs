/*
 * Maps one decoded dictionary record onto typed properties. Initialize looks up each snake_case
 * key held in ValueKey, converts its value to the property's type through the GameKit dictionary
 * helpers, and then calls AfterInitialize. Subclasses override that hook to add their own fields,
 * and every base property is already set when it runs.
 */
using System;
using System.Collections;
using GameKit;

public class EventAnnounceBase : IEntity
{
	/// <summary>
	/// These strings are the keys of the incoming data. Editing a string here changes which entry
	/// is read, while renaming a property does not.
	/// </summary>
	protected class ValueKey
	{
		public static readonly string Id = "id";
		public static readonly string CampaignId = "campaign_id";
		public static readonly string QuestCategoryId = "quest_category_id";
		public static readonly string Name = "name";
		public static readonly string Description = "description";
		public static readonly string Schedule = "schedule";
		public static readonly string AssetCodeMap = "asset_code_map";
		public static readonly string CreatedAt = "created_at";
		public static readonly string UpdatedAt = "updated_at";
	}

	public int Id
	{
		get;
		set;
	}

	public int CampaignId
	{
		get;
		set;
	}

	public int QuestCategoryId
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

	public string Schedule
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

	public void Initialize(IDictionary dictionary)
	{
		Id = dictionary.Value<int>(ValueKey.Id);
		CampaignId = dictionary.Value<int>(ValueKey.CampaignId);
		QuestCategoryId = dictionary.Value<int>(ValueKey.QuestCategoryId);
		Name = dictionary.Value<string>(ValueKey.Name);
		Description = dictionary.Value<string>(ValueKey.Description);
		Schedule = dictionary.Value<string>(ValueKey.Schedule);
		// Unlike the scalar reads, the asset map is built as its own entity from the value under
		// this key.
		AssetCodeMap = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
		CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
		UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
		// Called last, so an override can rely on every property above having been assigned.
		AfterInitialize(dictionary);
	}

	protected virtual void AfterInitialize(IDictionary dictionary)
	{
	}
}
