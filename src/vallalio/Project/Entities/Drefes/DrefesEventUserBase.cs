/*
 * Carries one user's progress in an event, filled from a dictionary. Initialize reads identifiers,
 * grade, level, name and rival id as plain values. It builds the point and ranking received-bonus
 * maps as nested entities via EntityExtensions.ConvertToEntity, and finally calls AfterInitialize.
 */
using GameKit;

/// <summary>
/// Implements IEntity; subclasses extend loading through AfterInitialize and the protected ValueKey
/// strings.
/// </summary>
public class DrefesEventUserBase : IEntity
{
	/// <summary>Valueのキー</summary>
	protected class ValueKey
	{
		/// <summary>user_id</summary>
		public static readonly string UserId = "user_id";

		/// <summary>drefes_event_id</summary>
		public static readonly string DrefesEventId = "drefes_event_id";

		/// <summary>drefes_event_grade_id</summary>
		public static readonly string DrefesEventGradeId = "drefes_event_grade_id";

		/// <summary>received_point_bonus_map</summary>
		public static readonly string ReceivedPointBonusMap = "received_point_bonus_map";

		/// <summary>received_ranking_bonus_map</summary>
		public static readonly string ReceivedRankingBonusMap = "received_ranking_bonus_map";

		/// <summary>level</summary>
		public static readonly string Level = "level";

		/// <summary>name</summary>
		public static readonly string Name = "name";

		/// <summary>card_id_params_map</summary>
		public static readonly string CardIdParamsMap = "card_id_params_map";

		/// <summary>battle_rival_user_id</summary>
		public static readonly string BattleRivalUserId = "battle_rival_user_id";

		/// <summary>updated_at</summary>
		public static readonly string UpdatedAt = "updated_at";

		/// <summary>created_at</summary>
		public static readonly string CreatedAt = "created_at";
	}

	/// <summary>デフォルトコンストラクタ</summary>
	public DrefesEventUserBase()
	{
	}

	/// <summary>user_id</summary>
	public string UserId { get; set; }

	/// <summary>drefes_event_id</summary>
	public int DrefesEventId { get; set; }

	/// <summary>drefes_event_grade_id</summary>
	public int DrefesEventGradeId { get; set; }

	/// <summary>received_point_bonus_map</summary>
	public ReceivedPointBonusMap ReceivedPointBonusMap { get; set; }

	/// <summary>received_ranking_bonus_map</summary>
	public ReceivedRankingBonusMap ReceivedRankingBonusMap { get; set; }

	/// <summary>level</summary>
	public int Level { get; set; }

	/// <summary>name</summary>
	public string Name { get; set; }

	/// <summary>battle_rival_user_id</summary>
	public string BattleRivalUserId { get; set; }

	/// <summary>updated_at</summary>
	public System.DateTime UpdatedAt { get; set; }

	/// <summary>created_at</summary>
	public System.DateTime CreatedAt { get; set; }

	/// <summary>初期化</summary>
	/// <param name="dictionary">受け取り用の連想配列</param>
	public void Initialize(System.Collections.IDictionary dictionary)
	{
		// Each call reassigns all ten properties, replacing any state from an earlier dictionary.
		// This record has no integer Id property; the string UserId is read first.
		UserId = dictionary.Value<string>(ValueKey.UserId);
		DrefesEventId = dictionary.Value<int>(ValueKey.DrefesEventId);
		DrefesEventGradeId = dictionary.Value<int>(ValueKey.DrefesEventGradeId);
		// The point and ranking received-bonus maps are built as separate typed entities, each
		// from its own key.
		ReceivedPointBonusMap = EntityExtensions.ConvertToEntity<ReceivedPointBonusMap>(dictionary, ValueKey.ReceivedPointBonusMap);
		ReceivedRankingBonusMap = EntityExtensions.ConvertToEntity<ReceivedRankingBonusMap>(dictionary, ValueKey.ReceivedRankingBonusMap);
		Level = dictionary.Value<int>(ValueKey.Level);
		Name = dictionary.Value<string>(ValueKey.Name);
		// BattleRivalUserId is a string, matching the type of UserId.
		BattleRivalUserId = dictionary.Value<string>(ValueKey.BattleRivalUserId);
		// Follows the ValueKey order, where updated_at precedes created_at.
		UpdatedAt = dictionary.Value<System.DateTime>(ValueKey.UpdatedAt);
		CreatedAt = dictionary.Value<System.DateTime>(ValueKey.CreatedAt);
		// Called last, so overrides see both received-bonus maps already built.
		AfterInitialize(dictionary);
	}

	/// <summary>後続データの初期化</summary>
	/// <param name="dictionary">受け取り用の連想配列</param>
	protected virtual void AfterInitialize(System.Collections.IDictionary dictionary)
	{
	}
}
