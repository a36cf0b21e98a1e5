/*
 * Reads election counting results: the election itself and a list of rank entries read from the
 * rank_hash_array key. Each RankInfo reads its candidate id, point and rank through its own nested
 * ValueKey.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// 選挙開票結果取得レスポンス
/// </summary>
public class ElectionCurrentResultResponse : ServerResponse
{
	private class ValueKey
	{
		public static readonly string Election = "election";
		public static readonly string RankInfos = "rank_hash_array";
	}

	public Election Election { get; private set; }
	public List<RankInfo> RankInfos { get; private set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		Election = dictionary.ConvertToEntity<Election>(ValueKey.Election);
		RankInfos = dictionary.ConvertToEntityList<RankInfo>(ValueKey.RankInfos);
	}

	/// <summary>
	/// RankInfo is the IEntity type that RankInfos is converted into. Its protected ValueKey hides
	/// the outer private one inside this class, so its key names do not clash with the outer keys.
	/// </summary>
	public class RankInfo : IEntity
	{
		protected class ValueKey
		{
			public static readonly string CandidateId = "candidate_id";
			public static readonly string Point = "point";
			public static readonly string Rank = "rank";
		}
		public int CandidateId { get; set; }
		public int Point { get; set; }
		public int Rank { get; set; }

		public void Initialize(IDictionary dictionary)
		{
			CandidateId = dictionary.Value<int>(ValueKey.CandidateId);
			Point = dictionary.Value<int>(ValueKey.Point);
			Rank = dictionary.Value<int>(ValueKey.Rank);
		}
	}
}
