/*
 * Parses the reply sent after a Drefes league battle finishes. It holds the updated league and
 * player record, a league bonus received, the presents received, an extra content item tied to the
 * maximum card count, and the points gained. AfterInitialize converts each key on its own, so
 * every value is independent of the others, and all setters are private.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;
    
//DrefesLeagueBattleResultResponse
public class DrefesLeagueBattleResultResponse : ServerResponse
{
	private class ValueKey
	{
	    public static readonly string DrefesLeague = "drefes_league";
        public static readonly string DrefesLeagueUser = "drefes_league_user";
        public static readonly string ReceivedLeagueBonus = "received_league_bonus";
        public static readonly string ReceivedPresents = "received_presents";
        public static readonly string ReceivedExtraMaxCardsCountContent = "received_extra_max_cards_count_content";
        public static readonly string GotPoint = "got_point";
    }

	public DrefesLeagueBattleResultResponse() { }

    public DrefesLeague DrefesLeague { get; private set; }
    public DrefesLeagueUser DrefesLeagueUser { get; private set; }
    public DrefesLeagueBonus ReceivedLeagueBonus { get; private set; }
    public List<Present> ReceivedPresents { get; private set; }
    public Content ReceivedExtraMaxCardsCountContent { get; private set; }
    public int GotPoint { get; private set; }

    

    protected override void AfterInitialize(IDictionary dictionary)
    {
        DrefesLeague = dictionary.ConvertToEntity<DrefesLeague>(ValueKey.DrefesLeague);
        DrefesLeagueUser = dictionary.ConvertToEntity<DrefesLeagueUser>(ValueKey.DrefesLeagueUser);
        // The league bonus is a single DrefesLeagueBonus entity, kept apart from the
        // ReceivedPresents list.
        ReceivedLeagueBonus = dictionary.ConvertToEntity<DrefesLeagueBonus>(ValueKey.ReceivedLeagueBonus);
        ReceivedPresents = dictionary.ConvertToEntityList<Present>(ValueKey.ReceivedPresents);
        // The content item is read from "received_extra_max_cards_count_content" as one Content
        // entity.
        ReceivedExtraMaxCardsCountContent = dictionary.ConvertToEntity<Content>(ValueKey.ReceivedExtraMaxCardsCountContent);
        // GotPoint is read as a plain int, as in the event battle result reply.
        GotPoint = dictionary.Value<int>(ValueKey.GotPoint);
    }

}
