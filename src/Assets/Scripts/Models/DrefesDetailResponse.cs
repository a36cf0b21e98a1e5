/*
 * Holds the detail reply for one Drefes: the entity, the unit type and unit, the list of rival
 * users, and three integers for ranking, wins and losses. AfterInitialize fills all of them from
 * the decoded dictionary by the keys in ValueKey. The rival users arrive as a list under
 * rival_users.
 */
using System.Collections;
using System.Collections.Generic;

public class DrefesDetailResponse : ServerResponse
{
	public DrefesDetailResponse()
	{
	}
	
	public Drefes Drefes {
		get;
		private set;
	}

	public Unit.UnitType UnitType {
		get;
		private set;
	}
	
	public Unit Unit {
		get;
		private set;
	}
	
	public List<User> RivalUsers {
		get;
		private set;
	}
	
	public int Ranking {
		get;
		private set;
	}
	
	public int WinCount {
		get;
		private set;
	}
	
	public int LoseCount {
		get;
		private set;
	}

	protected override void AfterInitialize(IDictionary dictionary)
	{
		Drefes = dictionary.ConvertToEntity<Drefes>(ValueKey.Drefes);
		// The unit type is read directly from unit_type_id as a Unit.UnitType value rather than
		// converted as an entity.
		UnitType = dictionary.Value<Unit.UnitType>(ValueKey.UnitTypeId);
		Unit = dictionary.ConvertToEntity<Unit>(ValueKey.Unit);
		RivalUsers = dictionary.ConvertToEntityList<User>(ValueKey.RivalUsers);
		Ranking = dictionary.Value<int>(ValueKey.Ranking);
		WinCount = dictionary.Value<int>(ValueKey.WinCount);
		LoseCount = dictionary.Value<int>(ValueKey.LoseCount);
	}
	
	private class ValueKey
	{
		public static readonly string Drefes = "drefes";
		public static readonly string UnitTypeId = "unit_type_id";
		public static readonly string Unit = "unit";
		public static readonly string RivalUsers = "rival_users";
		public static readonly string Ranking = "ranking";
		public static readonly string WinCount = "win_count";
		public static readonly string LoseCount = "lose_count";
	}
}
