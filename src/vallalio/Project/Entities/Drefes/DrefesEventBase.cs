/*
 * Holds one event's master data read from a dictionary. Initialize fills ids, text, a list of
 * grade ids, four schedule timestamps, two creation and update timestamps and two bonus version
 * numbers, then calls AfterInitialize. The grade ids are read with List<int> and all other values
 * with Value<T>. Initialize only copies values; it does not compare or validate them.
 */
using System.Collections.Generic;
using GameKit;

/// <summary>
/// Subclasses extend loading by overriding AfterInitialize and may reuse the protected ValueKey
/// strings.
/// </summary>
public class DrefesEventBase : IEntity
{
	/// <summary>Valueのキー</summary>
	protected class ValueKey
	{
		/// <summary>id</summary>
		public static readonly string Id = "id";

		/// <summary>name</summary>
		public static readonly string Name = "name";

		/// <summary>description</summary>
		public static readonly string Description = "description";

		/// <summary>drefes_event_grade_ids</summary>
		public static readonly string DrefesEventGradeIds = "drefes_event_grade_ids";

		/// <summary>application_began_at</summary>
		public static readonly string ApplicationBeganAt = "application_began_at";

		/// <summary>began_at</summary>
		public static readonly string BeganAt = "began_at";

		/// <summary>ended_at</summary>
		public static readonly string EndedAt = "ended_at";

		/// <summary>display_finished_at</summary>
		public static readonly string DisplayFinishedAt = "display_finished_at";

		/// <summary>point_bonus_version</summary>
		public static readonly string PointBonusVersion = "point_bonus_version";

		/// <summary>ranking_bonus_version</summary>
		public static readonly string RankingBonusVersion = "ranking_bonus_version";

		/// <summary>created_at</summary>
		public static readonly string CreatedAt = "created_at";

		/// <summary>updated_at</summary>
		public static readonly string UpdatedAt = "updated_at";
	}

	/// <summary>デフォルトコンストラクタ</summary>
	public DrefesEventBase()
	{
	}

	/// <summary>id</summary>
	public int Id { get; set; }

	/// <summary>name</summary>
	public string Name { get; set; }

	/// <summary>description</summary>
	public string Description { get; set; }

	/// <summary>drefes_event_grade_ids</summary>
	public List<int> DrefesEventGradeIds { get; set; }

	/// <summary>application_began_at</summary>
	public System.DateTime ApplicationBeganAt { get; set; }

	/// <summary>began_at</summary>
	public System.DateTime BeganAt { get; set; }

	/// <summary>ended_at</summary>
	public System.DateTime EndedAt { get; set; }

	/// <summary>display_finished_at</summary>
	public System.DateTime DisplayFinishedAt { get; set; }

	/// <summary>point_bonus_version</summary>
	public int PointBonusVersion { get; set; }

	/// <summary>ranking_bonus_version</summary>
	public int RankingBonusVersion { get; set; }

	/// <summary>created_at</summary>
	public System.DateTime CreatedAt { get; set; }

	/// <summary>updated_at</summary>
	public System.DateTime UpdatedAt { get; set; }

	/// <summary>初期化</summary>
	/// <param name="dictionary">受け取り用の連想配列</param>
	public void Initialize(System.Collections.IDictionary dictionary)
	{
		// Each of the twelve properties is assigned once per call, so a repeated call replaces the
		// whole state.
		Id = dictionary.Value<int>(ValueKey.Id);
		Name = dictionary.Value<string>(ValueKey.Name);
		Description = dictionary.Value<string>(ValueKey.Description);
		// Read with List<int>, and the result is stored as returned by that extension.
		DrefesEventGradeIds = dictionary.List<int>(ValueKey.DrefesEventGradeIds);
		// Four schedule timestamps are read in sequence: application_began_at, began_at, ended_at
		// and display_finished_at. Each is taken as stored, without comparison against the others.
		ApplicationBeganAt = dictionary.Value<System.DateTime>(ValueKey.ApplicationBeganAt);
		BeganAt = dictionary.Value<System.DateTime>(ValueKey.BeganAt);
		EndedAt = dictionary.Value<System.DateTime>(ValueKey.EndedAt);
		DisplayFinishedAt = dictionary.Value<System.DateTime>(ValueKey.DisplayFinishedAt);
		// PointBonusVersion and RankingBonusVersion are plain integers here; this class does not
		// look up any bonus rows by them.
		PointBonusVersion = dictionary.Value<int>(ValueKey.PointBonusVersion);
		RankingBonusVersion = dictionary.Value<int>(ValueKey.RankingBonusVersion);
		CreatedAt = dictionary.Value<System.DateTime>(ValueKey.CreatedAt);
		UpdatedAt = dictionary.Value<System.DateTime>(ValueKey.UpdatedAt);
		// Called last, after every property above is set.
		AfterInitialize(dictionary);
	}

	/// <summary>後続データの初期化</summary>
	/// <param name="dictionary">受け取り用の連想配列</param>
	protected virtual void AfterInitialize(System.Collections.IDictionary dictionary)
	{
	}
}
