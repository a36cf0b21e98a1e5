/*
 * Ranking bonus entry for an event: an id, the rank range from StartRank to EndRank, and a list of
 * Content bonuses, all read by Initialize from the decoded dictionary.
 */
using System.Collections;
using System.Collections.Generic;


///<summary>
///イベントのランキング報酬マスターデータクラス
///</summary>
public class EventRankingBonus : IEntity
{
	public EventRankingBonus()
	{
	}

	/// <summary>
	/// 報酬ID
	/// </summary>
	public int BonusId {
		get;
		set;
	}

	/// <summary>
	/// 報酬を贈るランキングの始まり
	/// </summary>
	public int StartRank {
		get;
		set;
	}

	/// <summary>
	/// 報酬を贈るランキングの終わり
	/// </summary>
	public int EndRank {
		get;
		set;
	}

	/// <summary>
	/// ユーザーに贈られる報酬
	/// </summary>
	public List<Content> Bonuses {
		get;
		set;
	}

	public void Initialize(IDictionary dictionary)
	{
		BonusId = dictionary.Value<int>(ValueKey.BonusId);
		StartRank = dictionary.Value<int>(ValueKey.StartRank);
		EndRank = dictionary.Value<int>(ValueKey.EndRank);
		// Each element under bonuses becomes one Content, so one rank range can carry several
		// rewards.
		Bonuses = dictionary.ConvertToEntityList<Content>(ValueKey.Bonuses);
	}
	
	private class ValueKey
	{
		public static readonly string BonusId = "bonus_id";
		public static readonly string StartRank = "start_rank";
		public static readonly string EndRank = "end_rank";
		public static readonly string Bonuses = "bonuses";
	}
}
