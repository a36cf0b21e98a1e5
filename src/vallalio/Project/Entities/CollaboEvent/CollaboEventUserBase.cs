/*
 * Carries one user's state in a collaboration event, filled from a dictionary by Initialize.
 * Scalar fields are read with Value<T>, and the two map fields are built as nested entities
 * through EntityExtensions.ConvertToEntity. The same dictionary is then handed to the
 * AfterInitialize hook.
 */
using GameKit;

/// <summary>
/// Implements IEntity; the ValueKey strings are protected so a subclass overriding AfterInitialize
/// can look up the same keys.
/// </summary>
public class CollaboEventUserBase : IEntity
{
	/// <summary>Valueのキー</summary>
	protected class ValueKey
	{
		/// <summary>id</summary>
		public static readonly string Id = "id";

		/// <summary>collabo_event_id</summary>
		public static readonly string CollaboEventId = "collabo_event_id";

		/// <summary>user_id</summary>
		public static readonly string UserId = "user_id";

		/// <summary>achievement_status_map</summary>
		public static readonly string AchievementStatusMap = "achievement_status_map";

		/// <summary>received_bonus_map</summary>
		public static readonly string ReceivedBonusMap = "received_bonus_map";

		/// <summary>created_at</summary>
		public static readonly string CreatedAt = "created_at";

		/// <summary>updated_at</summary>
		public static readonly string UpdatedAt = "updated_at";
	}

	/// <summary>デフォルトコンストラクタ</summary>
	public CollaboEventUserBase()
	{
	}

	/// <summary>id</summary>
	public int Id { get; set; }

	/// <summary>collabo_event_id</summary>
	public int CollaboEventId { get; set; }

	/// <summary>user_id</summary>
	public string UserId { get; set; }

	/// <summary>achievement_status_map</summary>
	public AchievementStatusMap AchievementStatusMap { get; set; }

	/// <summary>received_bonus_map</summary>
	public ReceivedBonusMap ReceivedBonusMap { get; set; }

	/// <summary>created_at</summary>
	public System.DateTime CreatedAt { get; set; }

	/// <summary>updated_at</summary>
	public System.DateTime UpdatedAt { get; set; }

	/// <summary>初期化</summary>
	/// <param name="dictionary">受け取り用の連想配列</param>
	public void Initialize(System.Collections.IDictionary dictionary)
	{
		// Each call overwrites all seven properties, so reusing an instance reloads it fully from
		// the new dictionary.
		Id = dictionary.Value<int>(ValueKey.Id);
		CollaboEventId = dictionary.Value<int>(ValueKey.CollaboEventId);
		// UserId is read as a string, unlike the integer ids beside it.
		UserId = dictionary.Value<string>(ValueKey.UserId);
		// The maps are not stored as raw values; ConvertToEntity takes the whole dictionary plus
		// the key and returns a typed entity.
		AchievementStatusMap = EntityExtensions.ConvertToEntity<AchievementStatusMap>(dictionary, ValueKey.AchievementStatusMap);
		ReceivedBonusMap = EntityExtensions.ConvertToEntity<ReceivedBonusMap>(dictionary, ValueKey.ReceivedBonusMap);
		CreatedAt = dictionary.Value<System.DateTime>(ValueKey.CreatedAt);
		UpdatedAt = dictionary.Value<System.DateTime>(ValueKey.UpdatedAt);
		AfterInitialize(dictionary);
	}

	/// <summary>後続データの初期化</summary>
	/// <param name="dictionary">受け取り用の連想配列</param>
	protected virtual void AfterInitialize(System.Collections.IDictionary dictionary)
	{
	}
}
