/*
 * Reads a login attention entry from a dictionary. The entry belongs to a group through GroupId
 * and is bounded by a began/ended window whose properties use the On suffix instead of At. It
 * carries five nested maps (eye-catch texture assets, story ids, bonus, text and assets) that
 * ConvertToEntity builds from their own keys, and the remaining fields are plain Value<T> reads.
 * AfterInitialize runs last for subclasses.
 */
using System;
using System.Collections;
using GameKit;

public class LoginAttentionBase : IEntity
{
	protected class ValueKey
	{
		public static readonly string Id = "id";
		public static readonly string GroupId = "group_id";
		public static readonly string Name = "name";
		public static readonly string BeganOn = "began_on";
		public static readonly string EndedOn = "ended_on";
		public static readonly string EyeCatchTextureAssetCodeMap = "eye_catch_texture_asset_code_map";
		public static readonly string StoryIdMap = "story_id_map";
		public static readonly string BonusMap = "bonus_map";
		public static readonly string TextMap = "text_map";
		public static readonly string Type = "type";
		public static readonly string AssetCodeMap = "asset_code_map";
		public static readonly string CreatedAt = "created_at";
		public static readonly string UpdatedAt = "updated_at";
	}

	public int Id
	{
		get;
		set;
	}

	/// <summary>
	/// Links this entry to a group record by id, and that link is not checked here.
	/// </summary>
	public int GroupId
	{
		get;
		set;
	}

	public string Name
	{
		get;
		set;
	}

	/// <summary>
	/// Despite the On names, these are read as DateTime, the same way as the At timestamps.
	/// </summary>
	public DateTime BeganOn
	{
		get;
		set;
	}

	public DateTime EndedOn
	{
		get;
		set;
	}

	public EyeCatchTextureAssetCodeMap EyeCatchTextureAssetCodeMap
	{
		get;
		set;
	}

	public StoryIdMap StoryIdMap
	{
		get;
		set;
	}

	public BonusMap BonusMap
	{
		get;
		set;
	}

	public TextMap TextMap
	{
		get;
		set;
	}

	public string Type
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
		GroupId = dictionary.Value<int>(ValueKey.GroupId);
		Name = dictionary.Value<string>(ValueKey.Name);
		BeganOn = dictionary.Value<DateTime>(ValueKey.BeganOn);
		EndedOn = dictionary.Value<DateTime>(ValueKey.EndedOn);
		// Each of the five maps is its own entity type, so each ConvertToEntity call is bound to a
		// different target class.
		EyeCatchTextureAssetCodeMap = dictionary.ConvertToEntity<EyeCatchTextureAssetCodeMap>(ValueKey.EyeCatchTextureAssetCodeMap);
		StoryIdMap = dictionary.ConvertToEntity<StoryIdMap>(ValueKey.StoryIdMap);
		BonusMap = dictionary.ConvertToEntity<BonusMap>(ValueKey.BonusMap);
		TextMap = dictionary.ConvertToEntity<TextMap>(ValueKey.TextMap);
		Type = dictionary.Value<string>(ValueKey.Type);
		AssetCodeMap = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
		CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
		UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
		// This runs only after all five nested maps have been built.
		AfterInitialize(dictionary);
	}

	protected virtual void AfterInitialize(IDictionary dictionary)
	{
	}
}
