/*
 * Fills a login attention group from a dictionary. Id, name and a string type are plain reads, the
 * text map and asset map are nested entities built by ConvertToEntity, and AfterInitialize closes
 * the load. Entries point to a group through their own GroupId, and this record holds no list of
 * them.
 */
using System;
using System.Collections;
using GameKit;

public class LoginAttentionGroupBase : IEntity
{
	protected class ValueKey
	{
		public static readonly string Id = "id";
		public static readonly string Name = "name";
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

	public string Name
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
		Name = dictionary.Value<string>(ValueKey.Name);
		// This is the same TextMap type that individual entries use, so a group and its entries
		// share one text structure.
		TextMap = dictionary.ConvertToEntity<TextMap>(ValueKey.TextMap);
		Type = dictionary.Value<string>(ValueKey.Type);
		AssetCodeMap = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
		CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
		UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
		AfterInitialize(dictionary);
	}

	protected virtual void AfterInitialize(IDictionary dictionary)
	{
	}
}
