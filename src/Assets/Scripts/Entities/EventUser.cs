/*
 * Holds a user's standing in an event: points, rank, the next point bonus and maps of bonuses
 * already received, all read in AfterInitialize from the keys in ValueKey. NextBonusPoint turns a
 * missing next bonus into a number.
 */
using System.Collections;
using GameKit;

public class EventUser : EventUserBase
{
	public User User {
		get;
		set;
	}

	public int Point{ get; set; }
	public int Rank { get; set; }
	public PointBonus NextBonus { get; set; }
	public ReceivedPointBonusMap ReceivedPointBonusMap { get; set; }
	public ReceivedRankingBonusMap ReceivedRankingBonusMap { get; set; }

	public int NextBonusPoint {
		get {
			// ボーナス未取得の場合がある
			if (NextBonus != null) {
				return NextBonus.Point;
			}
			// -1 stands for "no next bonus", so callers must rule it out before comparing points;
			// a next bonus at 500 points gives 500.
			return -1;
		}
	}

	protected override void AfterInitialize (IDictionary dictionary)
	{
		Point = dictionary.Value<int>(ValueKey.Point);
		Rank = dictionary.Value<int>(ValueKey.Rank);
		NextBonus = dictionary.ConvertToEntity<PointBonus>(ValueKey.NextBonus);
		User = dictionary.ConvertToEntity<User>(ValueKey.User);
		ReceivedPointBonusMap = dictionary.ConvertToEntity<ReceivedPointBonusMap>(ValueKey.ReceivedPointBonusMap);
		ReceivedRankingBonusMap = dictionary.ConvertToEntity<ReceivedRankingBonusMap>(ValueKey.ReceivedRankingBonusMap);
	}

	/// <summary>
	/// Protected, so subclasses can reuse these keys; each string must match the dictionary key
	/// exactly.
	/// </summary>
	protected class ValueKey
	{
		public static readonly string User = "user";
		public static readonly string Point = "point";
		public static readonly string Rank = "rank";
		public static readonly string NextBonus = "next_bonus";
		public static readonly string ReceivedPointBonusMap = "received_point_bonus_map";
		public static readonly string ReceivedRankingBonusMap = "received_ranking_bonus_map";
	}
}
