/*
 * Loads a live record from a dictionary. Scalar fields (name, description, a string type, card id,
 * idol type id and a began/ended window) go through Value<T>. Three maps (gift-type-to-gift
 * ratios, comments and asset codes) are each built as nested entities via ConvertToEntity. After
 * every property is set, AfterInitialize gives subclasses a place to extend the load.
 */
using System;
using System.Collections;
using GameKit;

public class LiveBase : IEntity
{
	protected class ValueKey
	{
		public static readonly string Id = "id";
		public static readonly string Name = "name";
		public static readonly string Description = "description";
		public static readonly string Type = "type";
		public static readonly string CardId = "card_id";
		public static readonly string IdolTypeId = "idol_type_id";
		public static readonly string BeganAt = "began_at";
		public static readonly string EndedAt = "ended_at";
		public static readonly string GiftTypeIdGiftIdRatioMap = "gift_type_id_gift_id_ratio_map";
		public static readonly string CommentsMap = "comments_map";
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

	public string Description
	{
		get;
		set;
	}

	/// <summary>
	/// The type is kept as a raw string rather than an int id, so any check against it is a text
	/// comparison.
	/// </summary>
	public string Type
	{
		get;
		set;
	}

	public int CardId
	{
		get;
		set;
	}

	public int IdolTypeId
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

	public GiftTypeIdGiftIdRatioMap GiftTypeIdGiftIdRatioMap
	{
		get;
		set;
	}

	public CommentsMap CommentsMap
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
		Description = dictionary.Value<string>(ValueKey.Description);
		Type = dictionary.Value<string>(ValueKey.Type);
		CardId = dictionary.Value<int>(ValueKey.CardId);
		IdolTypeId = dictionary.Value<int>(ValueKey.IdolTypeId);
		BeganAt = dictionary.Value<DateTime>(ValueKey.BeganAt);
		EndedAt = dictionary.Value<DateTime>(ValueKey.EndedAt);
		// The three nested maps are converted one after another, each from its own key into its
		// own entity object.
		GiftTypeIdGiftIdRatioMap = dictionary.ConvertToEntity<GiftTypeIdGiftIdRatioMap>(ValueKey.GiftTypeIdGiftIdRatioMap);
		CommentsMap = dictionary.ConvertToEntity<CommentsMap>(ValueKey.CommentsMap);
		AssetCodeMap = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
		CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
		UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
		// This is the last step, run only after all three maps exist.
		AfterInitialize(dictionary);
	}

	protected virtual void AfterInitialize(IDictionary dictionary)
	{
	}
}
