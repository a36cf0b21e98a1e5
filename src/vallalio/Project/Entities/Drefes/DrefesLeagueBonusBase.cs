/*
 * Describes one league reward row loaded from a dictionary. Initialize reads the league id and
 * league rank as integers, converts the bonuses value into a List<Content> with
 * EntityExtensions.ConvertToEntityList, reads the timestamps, and then calls AfterInitialize.
 */
using System.Collections.Generic;
using GameKit;

/// <summary>
/// Implements IEntity; the protected ValueKey strings are shared with subclasses.
/// </summary>
public class DrefesLeagueBonusBase : IEntity
{
	/// <summary>Valueのキー</summary>
	protected class ValueKey
	{
		/// <summary>id</summary>
		public static readonly string Id = "id";

		/// <summary>drefes_league_id</summary>
		public static readonly string DrefesLeagueId = "drefes_league_id";

		/// <summary>league_rank</summary>
		public static readonly string LeagueRank = "league_rank";

		/// <summary>bonuses</summary>
		public static readonly string Bonuses = "bonuses";

		/// <summary>created_at</summary>
		public static readonly string CreatedAt = "created_at";

		/// <summary>updated_at</summary>
		public static readonly string UpdatedAt = "updated_at";
	}

	/// <summary>デフォルトコンストラクタ</summary>
	public DrefesLeagueBonusBase()
	{
	}

	/// <summary>id</summary>
	public int Id { get; set; }

	/// <summary>drefes_league_id</summary>
	public int DrefesLeagueId { get; set; }

	/// <summary>league_rank</summary>
	public int LeagueRank { get; set; }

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
		// Each call overwrites all six properties.
		Id = dictionary.Value<int>(ValueKey.Id);
		DrefesLeagueId = dictionary.Value<int>(ValueKey.DrefesLeagueId);
		LeagueRank = dictionary.Value<int>(ValueKey.LeagueRank);
		// Bonuses is the only field built as entities; the rest are scalar lookups.
		Bonuses = EntityExtensions.ConvertToEntityList<Content>(dictionary, ValueKey.Bonuses);
		CreatedAt = dictionary.Value<System.DateTime>(ValueKey.CreatedAt);
		UpdatedAt = dictionary.Value<System.DateTime>(ValueKey.UpdatedAt);
		// Called last, so an override can read Bonuses as already converted.
		AfterInitialize(dictionary);
	}

	/// <summary>後続データの初期化</summary>
	/// <param name="dictionary">受け取り用の連想配列</param>
	protected virtual void AfterInitialize(System.Collections.IDictionary dictionary)
	{
	}
}
