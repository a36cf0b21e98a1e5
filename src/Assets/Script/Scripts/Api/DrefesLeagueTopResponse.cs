/*
 * Reads the league top reply: the league, the player's league user, the next bonus, the remaining
 * free battle count, the IsTwicePoint flag, event data and the rule image asset codes.
 * AfterInitialize fills each property once from the key strings in ValueKey. The rule image codes
 * are only stored in RuleImageAssetCodes and are not put into LazyAssetCodes.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;


public class DrefesLeagueTopResponse : ServerResponse
{
	private class ValueKey
	{
		public static readonly string DrefesLeague = "drefes_league";
		public static readonly string DrefesLeagueUser = "drefes_league_user";
		public static readonly string NextLeagueBonus = "next_league_bonus";
		public static readonly string HasNextLeague = "has_next_league";
		public static readonly string RemainingFreeBattleCount = "remaining_free_battle_count";
		public static readonly string IsTwicePoint = "is_twice_point";
		public static readonly string DrefesEvent = "drefes_event";
		public static readonly string DrefesEventUser = "drefes_event_user";
		public static readonly string RuleImageAssetCodes = "rule_image_asset_codes";
	}
	public DrefesLeague DrefesLeague { get; private set; }
	public DrefesLeagueUser DrefesLeagueUser { get; private set; }
	public DrefesLeagueBonus NextLeagueBonus { get; private set; }
	public bool HasNextLeague { get; private set; }
	public int RemainingFreeBattleCount { get; private set; }
	public bool IsTwicePoint { get; private set; }
	public DrefesEvent DrefesEvent { get; private set; }
	public DrefesEventUser DrefesEventUser { get; private set; }
	public List<string> RuleImageAssetCodes { get; private set; }

	/// <summary>
	/// Each reading method matches the shape of its value: ConvertToEntity for objects, Value for
	/// the flags and the count, and List&lt;string&gt; for the image codes. If the server changes
	/// the shape of a field, switch the reading method used here to match.
	/// </summary>
	protected override void AfterInitialize(IDictionary dictionary)
	{
		DrefesLeague = dictionary.ConvertToEntity<DrefesLeague>(ValueKey.DrefesLeague);
		DrefesLeagueUser = dictionary.ConvertToEntity<DrefesLeagueUser>(ValueKey.DrefesLeagueUser);
		NextLeagueBonus = dictionary.ConvertToEntity<DrefesLeagueBonus>(ValueKey.NextLeagueBonus);
		HasNextLeague = dictionary.Value<bool>(ValueKey.HasNextLeague);
		RemainingFreeBattleCount = dictionary.Value<int>(ValueKey.RemainingFreeBattleCount);
		IsTwicePoint = dictionary.Value<bool>(ValueKey.IsTwicePoint);
		DrefesEvent = dictionary.ConvertToEntity<DrefesEvent>(ValueKey.DrefesEvent);
		DrefesEventUser = dictionary.ConvertToEntity<DrefesEventUser>(ValueKey.DrefesEventUser);
		RuleImageAssetCodes = dictionary.List<string>(ValueKey.RuleImageAssetCodes);
	}
}
