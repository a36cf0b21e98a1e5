/*
 * Starts a battle in a drefes league as a POST. The league id is formatted into the path, and the
 * rival's user id, a string, is the only parameter. DrefesLeagueBattleExecuteResponse is created
 * to receive the reply.
 */
using System;
using System.Collections.Generic;

public class DrefesLeagueBattleExecuteRequest : ServerRequest
{
    int drefesLeagueId = 0;
    string rivalUserId;
    public DrefesLeagueBattleExecuteRequest(int drefesLeagueId, string rivalUserId)
    {
        this.drefesLeagueId = drefesLeagueId;
        this.rivalUserId = rivalUserId;
    }
    public override string RequestPath
    {
        get
        {
            return String.Format("/drefes/leagues/{0}/battle_execute", drefesLeagueId);
        }
    }
    public override MethodType MethodType { get { return MethodType.POST; } }

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        return new Dictionary<string, object>()
        {
            {ValueKey.RivalUserId,this.rivalUserId},
        };
    }
    public override ServerResponse CreateResponse()
    {
        return new DrefesLeagueBattleExecuteResponse();
    }
    private class ValueKey
    {
        public static readonly string RivalUserId = "rival_user_id";
    }
}
