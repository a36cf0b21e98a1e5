/*
 * Parses one page of a Drefes event ranking. It holds the event, the player's own record, the
 * ranked users on this page, paging numbers, a navigated rank and a list of navigation ranks.
 * AfterInitialize reads every key; every property has a public setter, so callers can change the
 * values afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

//DrefesEventRankingResponse
public class DrefesEventRankingResponse : ServerResponse
{
    private class ValueKey
    {

        public static readonly string DrefesEvent = "drefes_event";
        public static readonly string DrefesEventUser = "drefes_event_user";
        public static readonly string Ranking = "ranking";
        public static readonly string Page = "page";
        public static readonly string TotalPageCount = "total_page_count";
        public static readonly string NavigatedRank = "navigated_rank";
        public static readonly string NavigationRanks = "navigation_ranks";
    }

    public DrefesEventRankingResponse() { }

    public DrefesEvent DrefesEvent { get; set; }
    public DrefesEventUser DrefesEventUser { get; set; }
    public List<DrefesEventUser> DrefesEventUsers { get; set; }
    public int Page { get; set; }
    public int TotalPageCount { get; set; }
    public int NavigatedRank { get; set; }
    public List<int> NavigationRanks { get; set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        DrefesEvent = dictionary.ConvertToEntity<DrefesEvent>(ValueKey.DrefesEvent);
        DrefesEventUser = dictionary.ConvertToEntity<DrefesEventUser>(ValueKey.DrefesEventUser);
        // The ranked users come from the "ranking" key, not from a key named after the property,
        // and use the same DrefesEventUser type as the player's own record.
        DrefesEventUsers = dictionary.ConvertToEntityList<DrefesEventUser>(ValueKey.Ranking);
        Page = dictionary.Value<int>(ValueKey.Page);
        TotalPageCount = dictionary.Value<int>(ValueKey.TotalPageCount);
        // NavigatedRank and NavigationRanks are read as plain ints, with no check against Page or
        // TotalPageCount.
        NavigatedRank = dictionary.Value<int>(ValueKey.NavigatedRank);
        NavigationRanks = dictionary.List<int>(ValueKey.NavigationRanks);
    }

}
