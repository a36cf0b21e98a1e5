/*
 * Entity base for an info notice. It reads id, title, body, type id, visibility, an AssetCodeMap,
 * and publish, creation and update times from a decoded dictionary. Then it calls the virtual
 * AfterInitialize for any subclass fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class InfoBase : IEntity
{
	public InfoBase()
	{

	}

	public int Id {
		get;
		set;
	}
	
	public string Title {
		get;
		set;
	}
	
	public string Body {
		get;
		set;
	}
	
	public int TypeId {
		get;
		set;
	}
	
	public bool Visible {
		get;
		set;
	}
	
	public AssetCodeMap AssetCodeMap {
		get;
		set;
	}
	
	public DateTime PublishedAt {
		get;
		set;
	}
	
	public DateTime CreatedAt {
		get;
		set;
	}
	
	public DateTime UpdatedAt {
		get;
		set;
	}
	
	public void Initialize(IDictionary dictionary)
	{
		Id = dictionary.Value<int>(ValueKey.Id);
		Title = dictionary.Value<string>(ValueKey.Title);
		Body = dictionary.Value<string>(ValueKey.Body);
		TypeId = dictionary.Value<int>(ValueKey.TypeId);
		Visible = dictionary.Value<bool>(ValueKey.Visible);
		// The only nested entity here; it is converted from asset_code_map instead of being read
		// as a plain value.
		AssetCodeMap = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
		PublishedAt = dictionary.Value<DateTime>(ValueKey.PublishedAt);
		CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
		UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);

		// Called after every base field is set, so an override can rely on them.
		AfterInitialize(dictionary);
	}

	protected virtual void AfterInitialize(IDictionary dictionary)
	{

	}

	/// <summary>
	/// Protected, so subclasses can use these keys in AfterInitialize.
	/// </summary>
	protected class ValueKey
	{
		public static readonly string Id = "id";
		public static readonly string Title = "title";
		public static readonly string Body = "body";
		public static readonly string TypeId = "type_id";
		public static readonly string Visible = "visible";
		public static readonly string AssetCodeMap = "asset_code_map";
		public static readonly string PublishedAt = "published_at";
		public static readonly string CreatedAt = "created_at";
		public static readonly string UpdatedAt = "updated_at";
	}
}
