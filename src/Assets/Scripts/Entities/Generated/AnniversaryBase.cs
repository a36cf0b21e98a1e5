/*
 * Maps a server dictionary onto anniversary fields. Initialize reads each key listed in ValueKey
 * into its property and converts the asset code map into an entity. It then calls the empty
 * virtual AfterInitialize, so a subclass can read further keys from the same dictionary.
 */
using System;
using System.Collections;
using GameKit;

public class AnniversaryBase : IEntity
{
	public int Id {
		get;
		set;
	}

	public string Name {
		get;
		set;
	}

	public string Description {
		get;
		set;
	}

	public string Url {
		get;
		set;
	}

	public string UrlTitle {
		get;
		set;
	}

	public DateTime BeganAt {
		get;
		set;
	}

	public DateTime EndedAt {
		get;
		set;
	}

	public AssetCodeMap AssetCodeMap {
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

	public void Initialize (IDictionary dictionary)
	{
		Id = dictionary.Value<int> (ValueKey.Id);
		Name = dictionary.Value<string> (ValueKey.Name);
		Description = dictionary.Value<string> (ValueKey.Description);
		Url = dictionary.Value<string> (ValueKey.Url);
		UrlTitle = dictionary.Value<string> (ValueKey.UrlTitle);
		BeganAt = dictionary.Value<DateTime> (ValueKey.BeganAt);
		EndedAt = dictionary.Value<DateTime> (ValueKey.EndedAt);
		// Converted into an AssetCodeMap entity rather than copied as a raw value, so a subclass
		// can look up asset codes from AfterInitialize.
		AssetCodeMap = dictionary.ConvertToEntity<AssetCodeMap> (ValueKey.AssetCodeMap);
		CreatedAt = dictionary.Value<DateTime> (ValueKey.CreatedAt);
		UpdatedAt = dictionary.Value<DateTime> (ValueKey.UpdatedAt);

		// Runs after every property above is assigned, so an override can rely on all of them,
		// including AssetCodeMap.
		AfterInitialize (dictionary);
	}

	protected virtual void AfterInitialize (IDictionary dictionary)
	{
	}

	/// <summary>
	/// Protected, so subclasses can reuse these keys alongside their own; each string must match
	/// the dictionary key exactly.
	/// </summary>
	protected class ValueKey
	{
		public static readonly string Id = "id";
		public static readonly string Name = "name";
		public static readonly string Description = "description";
		public static readonly string Url = "url";
		public static readonly string UrlTitle = "url_title";
		public static readonly string BeganAt = "began_at";
		public static readonly string EndedAt = "ended_at";
		public static readonly string AssetCodeMap = "asset_code_map";
		public static readonly string CreatedAt = "created_at";
		public static readonly string UpdatedAt = "updated_at";
	}
}
