/*
 * Describes one costume record loaded from a dictionary. Initialize reads plain values with
 * Value<T>, the tag id list with List<int>, and three map fields as nested entities via
 * EntityExtensions.ConvertToEntity. It then calls AfterInitialize for subclass-specific data.
 * Properties remain at their defaults until Initialize is called.
 */
using System.Collections.Generic;
using GameKit;

/// <summary>
/// Only the properties declared here are filled by the base class; anything else in the dictionary
/// is left to an AfterInitialize override.
/// </summary>
public class CostumeBase : IEntity
{
	/// <summary>Valueのキー</summary>
	protected class ValueKey
	{
		/// <summary>id</summary>
		public static readonly string Id = "id";

		/// <summary>name</summary>
		public static readonly string Name = "name";

		/// <summary>character_id</summary>
		public static readonly string CharacterId = "character_id";

		/// <summary>collectable</summary>
		public static readonly string Collectable = "collectable";

		/// <summary>unlock_condition_hash</summary>
		public static readonly string UnlockConditionHash = "unlock_condition_hash";

		/// <summary>asset_code_map</summary>
		public static readonly string AssetCodeMap = "asset_code_map";

		/// <summary>order_num</summary>
		public static readonly string OrderNum = "order_num";

		/// <summary>created_at</summary>
		public static readonly string CreatedAt = "created_at";

		/// <summary>updated_at</summary>
		public static readonly string UpdatedAt = "updated_at";

		/// <summary>comments_map</summary>
		public static readonly string CommentsMap = "comments_map";

		/// <summary>voices_map</summary>
		public static readonly string VoicesMap = "voices_map";

		/// <summary>description</summary>
		public static readonly string Description = "description";

		/// <summary>text_tag_ids</summary>
		public static readonly string TextTagIds = "text_tag_ids";
	}

	/// <summary>デフォルトコンストラクタ</summary>
	public CostumeBase()
	{
	}

	/// <summary>id</summary>
	public int Id { get; set; }

	/// <summary>name</summary>
	public string Name { get; set; }

	/// <summary>character_id</summary>
	public int CharacterId { get; set; }

	/// <summary>collectable</summary>
	public bool Collectable { get; set; }

	/// <summary>unlock_condition_hash</summary>
	public string UnlockConditionHash { get; set; }

	/// <summary>asset_code_map</summary>
	public AssetCodeMap AssetCodeMap { get; set; }

	/// <summary>order_num</summary>
	public int OrderNum { get; set; }

	/// <summary>created_at</summary>
	public System.DateTime CreatedAt { get; set; }

	/// <summary>updated_at</summary>
	public System.DateTime UpdatedAt { get; set; }

	/// <summary>comments_map</summary>
	public CommentsMap CommentsMap { get; set; }

	/// <summary>voices_map</summary>
	public VoicesMap VoicesMap { get; set; }

	/// <summary>description</summary>
	public string Description { get; set; }

	/// <summary>text_tag_ids</summary>
	public List<int> TextTagIds { get; set; }

	/// <summary>初期化</summary>
	/// <param name="dictionary">受け取り用の連想配列</param>
	public void Initialize(System.Collections.IDictionary dictionary)
	{
		// Each of the thirteen properties is set exactly once per call, so an earlier load is
		// fully overwritten.
		Id = dictionary.Value<int>(ValueKey.Id);
		Name = dictionary.Value<string>(ValueKey.Name);
		CharacterId = dictionary.Value<int>(ValueKey.CharacterId);
		Collectable = dictionary.Value<bool>(ValueKey.Collectable);
		// UnlockConditionHash is kept as a string; nothing in this class interprets it.
		UnlockConditionHash = dictionary.Value<string>(ValueKey.UnlockConditionHash);
		// AssetCodeMap, CommentsMap and VoicesMap each become their own entity object, built from
		// the value under their key.
		AssetCodeMap = EntityExtensions.ConvertToEntity<AssetCodeMap>(dictionary, ValueKey.AssetCodeMap);
		OrderNum = dictionary.Value<int>(ValueKey.OrderNum);
		CreatedAt = dictionary.Value<System.DateTime>(ValueKey.CreatedAt);
		UpdatedAt = dictionary.Value<System.DateTime>(ValueKey.UpdatedAt);
		CommentsMap = EntityExtensions.ConvertToEntity<CommentsMap>(dictionary, ValueKey.CommentsMap);
		VoicesMap = EntityExtensions.ConvertToEntity<VoicesMap>(dictionary, ValueKey.VoicesMap);
		Description = dictionary.Value<string>(ValueKey.Description);
		// TextTagIds is read with the List<int> extension rather than Value<T>, giving a List<int>
		// of tag ids.
		TextTagIds = dictionary.List<int>(ValueKey.TextTagIds);
		// Runs after every assignment above, so an override can depend on any base property,
		// including the converted maps.
		AfterInitialize(dictionary);
	}

	/// <summary>後続データの初期化</summary>
	/// <param name="dictionary">受け取り用の連想配列</param>
	protected virtual void AfterInitialize(System.Collections.IDictionary dictionary)
	{
	}
}
