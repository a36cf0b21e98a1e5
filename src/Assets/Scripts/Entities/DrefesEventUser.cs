/*
 * Holds a user's standing in a drefes event: user, points, rank, unit, next point bonus, matching
 * score and grade, all read in AfterInitialize from the keys in ValueKey. Two derived properties
 * turn the optional next bonus and the inherited grade id into simple values.
 */
using System.Collections;
using GameKit;

public class DrefesEventUser : DrefesEventUserBase
{
	public User User { get; set; }
	public int Point { get; set; }
	public int Rank { get; set; }
	public Unit Unit { get; set; }
	public PointBonus NextBonus { get; set; }
	public int MatchingScore { get; set; }
	public DrefesEventGrade DrefesEventGrade { get; set; }

	public int NextBonusPoint {
		get {
			// ボーナス未取得の場合がある
			if (NextBonus != null) {
				return NextBonus.Point;
			}
			// -1 stands for "no next bonus", so callers comparing points against it must check for
			// it first; with a next bonus of 300 points this returns 300.
			return -1;
		}
	}

	public bool Joined {
		get {
			// default(int) is 0, so Joined is false only when the inherited DrefesEventGradeId is
			// 0; it does not look at the DrefesEventGrade entity.
			return DrefesEventGradeId != default(int);
		}
	}

	protected override void AfterInitialize (IDictionary dictionary)
	{
		User = dictionary.ConvertToEntity<User> (ValueKey.User);
		Point = dictionary.Value<int> (ValueKey.Point);
		Rank = dictionary.Value<int> (ValueKey.Rank);
		Unit = dictionary.ConvertToEntity<Unit> (ValueKey.Unit);
		NextBonus = dictionary.ConvertToEntity<PointBonus> (ValueKey.NextBonus);
		MatchingScore = dictionary.Value<int> (ValueKey.MatchingScore);
		DrefesEventGrade = dictionary.ConvertToEntity<DrefesEventGrade> (ValueKey.DrefesEventGrade);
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
		public static readonly string Unit = "unit";
		public static readonly string NextBonus = "next_bonus";
		public static readonly string MatchingScore = "matching_score";
		public static readonly string DrefesEventGrade = "drefes_event_grade";
	}
}
