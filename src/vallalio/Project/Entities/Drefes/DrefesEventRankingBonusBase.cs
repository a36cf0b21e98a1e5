/*
 * Represents one ranking bonus row loaded from a dictionary. Initialize reads the grade id,
 * version, bonus id, and start and end rank percent as scalars. It converts the bonuses value into
 * a list of Content entities through EntityExtensions.ConvertToEntityList, then calls
 * AfterInitialize for subclass data.
 */
using System.Collections.Generic;
using GameKit;

/// <summary>
/// Implements IEntity; the protected ValueKey strings let subclasses read the same keys in
/// AfterInitialize.
/// </summary>
public class DrefesEventRankingBonusBase : IEntity
{
	/// <summary>Valueのキー</summary>
	protected class ValueKey
	{
		/// <summary>id</summary>
		public static readonly string Id = "id";

		/// <summary>drefes_event_grade_id</summary>
		public static readonly string DrefesEventGradeId = "drefes_event_grade_id";

		/// <summary>version</summary>
		public static readonly string Version = "version";

		/// <summary>bonus_id</summary>
		public static readonly string BonusId = "bonus_id";

		/// <summary>start_rank_percent</summary>
		public static readonly string StartRankPercent = "start_rank_percent";

		/// <summary>end_rank_percent</summary>
		public static readonly string EndRankPercent = "end_rank_percent";

		/// <summary>bonuses</summary>
		public static readonly string Bonuses = "bonuses";

		/// <summary>created_at</summary>
		public static readonly string CreatedAt = "created_at";

		/// <summary>updated_at</summary>
		public static readonly string UpdatedAt = "updated_at";
	}

	/// <summary>デフォルトコンストラクタ</summary>
	public DrefesEventRankingBonusBase()
	{
	}

	/// <summary>id</summary>
	public int Id { get; set; }

	/// <summary>drefes_event_grade_id</summary>
	public int DrefesEventGradeId { get; set; }

	/// <summary>version</summary>
	public int Version { get; set; }

	/// <summary>bonus_id</summary>
	public int BonusId { get; set; }

	/// <summary>start_rank_percent</summary>
	public float StartRankPercent { get; set; }

	/// <summary>end_rank_percent</summary>
	public float EndRankPercent { get; set; }

	/// <summary>bonuses</summary>
	public List<Content> Bonuses { get; set; }

	/// <summary>created_at</summary>
	public System.DateTime CreatedAt { get; set; }

	/// <summary>updated_at</summary>
	public System.DateTime UpdatedAt { get; set; }

	/// <summary>初期化</summary>
	/// <param name="dictionary">受け取り用の連想配列</param>
	public void Initialize(System.Collections.IDictionary dictionary)
	{
		// All nine properties are overwritten on each call.
		Id = dictionary.Value<int>(ValueKey.Id);
		DrefesEventGradeId = dictionary.Value<int>(ValueKey.DrefesEventGradeId);
		Version = dictionary.Value<int>(ValueKey.Version);
		BonusId = dictionary.Value<int>(ValueKey.BonusId);
		// StartRankPercent and EndRankPercent are floats copied as read; this class does not check
		// that start is below end or that either lies in a given range.
		StartRankPercent = dictionary.Value<float>(ValueKey.StartRankPercent);
		EndRankPercent = dictionary.Value<float>(ValueKey.EndRankPercent);
		// ConvertToEntityList returns the List<Content> stored in Bonuses, unlike the scalar reads
		// around it.
		Bonuses = EntityExtensions.ConvertToEntityList<Content>(dictionary, ValueKey.Bonuses);
		CreatedAt = dictionary.Value<System.DateTime>(ValueKey.CreatedAt);
		UpdatedAt = dictionary.Value<System.DateTime>(ValueKey.UpdatedAt);
		// Runs after Bonuses and the timestamps are set, so an override can use them.
		AfterInitialize(dictionary);
	}

	/// <summary>後続データの初期化</summary>
	/// <param name="dictionary">受け取り用の連想配列</param>
	protected virtual void AfterInitialize(System.Collections.IDictionary dictionary)
	{
	}
}
