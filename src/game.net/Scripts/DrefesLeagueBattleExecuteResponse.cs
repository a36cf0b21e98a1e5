/*
 * Parses the reply sent when a Drefes league battle starts. It holds the league, the player's
 * league record, the player's unit, the rival's league record, the idol types with an advantage,
 * and the indexes of the rival's cards. It has the same shape as the event battle start reply,
 * with league types in place of event types. AfterInitialize reads each key once and derives
 * nothing.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

//DrefesLeagueBattleExecuteResponse
public class DrefesLeagueBattleExecuteResponse : ServerResponse
{
	private class ValueKey
	{
	    public static readonly string DrefesLeague = "drefes_league";
        public static readonly string DrefesLeagueUser = "drefes_league_user";
        public static readonly string Unit = "unit";
        public static readonly string RivalDrefesLeagueUser = "rival_drefes_league_user";
        public static readonly string AdvantageTypeIds = "advantage_type_ids";
	    public static readonly string RivalUserCardsIndexes = "rival_user_cards_indexes";
    }

	public DrefesLeagueBattleExecuteResponse() { }

    public DrefesLeague DrefesLeague { get; private set; }
    public DrefesLeagueUser DrefesLeagueUser { get; private set; }
    public Unit Unit { get; private set; }
    public DrefesLeagueUser RivalDrefesLeagueUser { get; private set; }
    public List<IdolType> AdvantageIdolTypes { get; private set; }
    public List<int> RivalUserCardsIndexes { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        DrefesLeague = dictionary.ConvertToEntity<DrefesLeague>(ValueKey.DrefesLeague);
        DrefesLeagueUser = dictionary.ConvertToEntity<DrefesLeagueUser>(ValueKey.DrefesLeagueUser);
        Unit = dictionary.ConvertToEntity<Unit>(ValueKey.Unit);
        // The rival is read as the same DrefesLeagueUser type as the player, only under its own
        // key.
        RivalDrefesLeagueUser = dictionary.ConvertToEntity<DrefesLeagueUser>(ValueKey.RivalDrefesLeagueUser);
        // AdvantageIdolTypes is filled from the "advantage_type_ids" key, and each value is read
        // as an IdolType.
        AdvantageIdolTypes = dictionary.List<IdolType>(ValueKey.AdvantageTypeIds);
        RivalUserCardsIndexes = dictionary.List<int>(ValueKey.RivalUserCardsIndexes);
    }
}
