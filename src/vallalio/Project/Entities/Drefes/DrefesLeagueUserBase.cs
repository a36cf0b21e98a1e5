/*
 * Carries one user's standing in a league, filled from a dictionary. Initialize reads rank, level,
 * name, rival id, and the win, lose and current streak counts as plain values. It builds the
 * received bonus map through EntityExtensions.ConvertToEntity and ends by calling AfterInitialize.
 * The counts are copied as stored, and this class derives nothing from them, such as a total or
 * ratio.
 */
using GameKit;

/// <summary>
/// Implements IEntity; subclasses hook into loading via AfterInitialize and can reuse the protected
/// ValueKey strings.
/// </summary>
public class DrefesLeagueUserBase : IEntity
{
	/// <summary>Valueのキー</summary>
	protected class ValueKey
	{
		/// <summary>user_id</summary>
		public static readonly string UserId = "user_id";

		/// <summary>drefes_league_id</summary>
		public static readonly string DrefesLeagueId = "drefes_league_id";

		/// <summary>league_rank</summary>
		public static readonly string LeagueRank = "league_rank";

		/// <summary>received_bonus_map</summary>
		public static readonly string ReceivedBonusMap = "received_bonus_map";

		/// <summary>level</summary>
		public static readonly string Level = "level";

		/// <summary>name</summary>
		public static readonly string Name = "name";

		/// <summary>card_id_params_map</summary>
		public static readonly string CardIdParamsMap = "card_id_params_map";

		/// <summary>current_continuous_win_count</summary>
		public static readonly string CurrentContinuousWinCount = "current_continuous_win_count";

		/// <summary>battle_rival_user_id</summary>
		public static readonly string BattleRivalUserId = "battle_rival_user_id";

		/// <summary>win_count</summary>
		public static readonly string WinCount = "win_count";

		/// <summary>lose_count</summary>
		public static readonly string LoseCount = "lose_count";

		/// <summary>updated_at</summary>
		public static readonly string UpdatedAt = "updated_at";

		/// <summary>created_at</summary>
		public static readonly string CreatedAt = "created_at";
	}

	/// <summary>デフォルトコンストラクタ</summary>
	public DrefesLeagueUserBase()
	{
	}

	/// <summary>user_id</summary>
	public string UserId { get; set; }

	/// <summary>drefes_league_id</summary>
	public int DrefesLeagueId { get; set; }

	/// <summary>league_rank</summary>
	public int LeagueRank { get; set; }

	/// <summary>received_bonus_map</summary>
	public ReceivedBonusMap ReceivedBonusMap { get; set; }

	/// <summary>level</summary>
	public int Level { get; set; }

	/// <summary>name</summary>
	public string Name { get; set; }

	/// <summary>current_continuous_win_count</summary>
	public int CurrentContinuousWinCount { get; set; }

	/// <summary>battle_rival_user_id</summary>
	public string BattleRivalUserId { get; set; }

	/// <summary>win_count</summary>
	public int WinCount { get; set; }

	/// <summary>lose_count</summary>
	public int LoseCount { get; set; }

	/// <summary>updated_at</summary>
	public System.DateTime UpdatedAt { get; set; }

	/// <summary>created_at</summary>
	public System.DateTime CreatedAt { get; set; }

	/// <summary>初期化</summary>
	/// <param name="dictionary">受け取り用の連想配列</param>
	public void Initialize(System.Collections.IDictionary dictionary)
	{
		// All twelve properties are reassigned on every call. The record has no integer Id and
		// starts from the string UserId.
		UserId = dictionary.Value<string>(ValueKey.UserId);
		DrefesLeagueId = dictionary.Value<int>(ValueKey.DrefesLeagueId);
		LeagueRank = dictionary.Value<int>(ValueKey.LeagueRank);
		// ReceivedBonusMap is the only field built as a nested entity here.
		ReceivedBonusMap = EntityExtensions.ConvertToEntity<ReceivedBonusMap>(dictionary, ValueKey.ReceivedBonusMap);
		Level = dictionary.Value<int>(ValueKey.Level);
		Name = dictionary.Value<string>(ValueKey.Name);
		// CurrentContinuousWinCount, WinCount and LoseCount are independent integer reads that are
		// not cross-checked, so a streak of 5 alongside a WinCount of 3 would load unchanged.
		CurrentContinuousWinCount = dictionary.Value<int>(ValueKey.CurrentContinuousWinCount);
		// BattleRivalUserId is read as a string, like UserId.
		BattleRivalUserId = dictionary.Value<string>(ValueKey.BattleRivalUserId);
		WinCount = dictionary.Value<int>(ValueKey.WinCount);
		LoseCount = dictionary.Value<int>(ValueKey.LoseCount);
		// Follows the ValueKey order, where updated_at comes before created_at.
		UpdatedAt = dictionary.Value<System.DateTime>(ValueKey.UpdatedAt);
		CreatedAt = dictionary.Value<System.DateTime>(ValueKey.CreatedAt);
		// Runs last, after the map and all counts are set.
		AfterInitialize(dictionary);
	}

	/// <summary>後続データの初期化</summary>
	/// <param name="dictionary">受け取り用の連想配列</param>
	protected virtual void AfterInitialize(System.Collections.IDictionary dictionary)
	{
	}
}
