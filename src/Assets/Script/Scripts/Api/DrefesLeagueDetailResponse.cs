/*
 * Reads a league detail reply into typed properties: the league, the player's league user, the
 * full bonus list, the next bonus, and the HasNextLeague and IsTwicePoint flags. AfterInitialize
 * fills each property once, using the key strings held in ValueKey. It does not assign
 * LazyAssetCodes.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class DrefesLeagueDetailResponse : ServerResponse
{
	private class ValueKey
	{
		public static readonly string DrefesLeague = "drefes_league";
		public static readonly string DrefesLeagueUser = "drefes_league_user";
		public static readonly string DrefesLeagueBonuses = "drefes_league_bonuses";
		public static readonly string NextLeagueBonus = "next_league_bonus";
		public static readonly string HasNextLeague = "has_next_league";
		public static readonly string IsTwicePoint = "is_twice_point";
	}
	public DrefesLeague DrefesLeague { get; private set; }
	public DrefesLeagueUser DrefesLeagueUser { get; private set; }
	public List<DrefesLeagueBonus> DrefesLeagueBonuses { get; private set; }
	public DrefesLeagueBonus NextLeagueBonus { get; private set; }
	public bool HasNextLeague { get; private set; }
	public bool IsTwicePoint { get; private set; }

	/// <summary>
	/// Each property reads its own key, so these assignments can run in any order. Entities and the
	/// bonus list go through the conversion helpers, and the two flags are read with
	/// Value&lt;bool&gt;.
	/// </summary>
	protected override void AfterInitialize(IDictionary dictionary)
	{
		this.DrefesLeague = dictionary.ConvertToEntity<DrefesLeague>(ValueKey.DrefesLeague);
		this.DrefesLeagueUser = dictionary.ConvertToEntity<DrefesLeagueUser>(ValueKey.DrefesLeagueUser);
		DrefesLeagueBonuses = dictionary.ConvertToEntityList<DrefesLeagueBonus>(ValueKey.DrefesLeagueBonuses);
		NextLeagueBonus = dictionary.ConvertToEntity<DrefesLeagueBonus>(ValueKey.NextLeagueBonus);
		HasNextLeague = dictionary.Value<bool>(ValueKey.HasNextLeague);
		IsTwicePoint = dictionary.Value<bool>(ValueKey.IsTwicePoint);
	}
}
