/*
 * Reports a drefes league battle outcome as a POST to the league's battle_result path. It sends
 * the rival user id as a string and the count of winning cards as an int. It shares the path
 * pattern and rival key of DrefesLeagueBattleExecuteRequest, differing only in the final path
 * segment and the extra count.
 */
using System;
using System.Collections.Generic;

public class DrefesLeagueBattleResultRequest : ServerRequest
{
    int drefesLeagueId = 0;
    string rivalUserId;
    int winCardsCount = 0;
    public DrefesLeagueBattleResultRequest(int drefesLeagueId, string rivalUserId, int winCardsCount)
    {
        this.drefesLeagueId = drefesLeagueId;
        this.rivalUserId = rivalUserId;
        this.winCardsCount = winCardsCount;
    }
    public override string RequestPath
    {
        get
        {
            return String.Format("/drefes/leagues/{0}/battle_result", drefesLeagueId);
        }
    }
    public override MethodType MethodType { get { return MethodType.POST; } }
    public override Dictionary<string, object> CreateQueryDictionary()
    {
        return new Dictionary<string, object>()
        {
            {ValueKey.RivalUserId,this.rivalUserId},
            {ValueKey.WinCardsCount,this.winCardsCount},
        };
    }
    public override ServerResponse CreateResponse()
    {
        return new DrefesLeagueBattleResultResponse();
    }
    private class ValueKey
    {
        public static readonly string RivalUserId = "rival_user_id";
        public static readonly string WinCardsCount = "win_cards_count";
    }
}
