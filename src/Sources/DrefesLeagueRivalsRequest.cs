/*
 * Fetches the rivals of one drefes league by formatting the league id into the path, mirroring the
 * event rivals request. It sends no parameters, since CreateQueryDictionary returns null.
 */
using System;
using System.Collections.Generic;

public class DrefesLeagueRivalsRequest : ServerRequest
{
    int drefesLeagueId = 0;
    public DrefesLeagueRivalsRequest(int drefesLeagueId)
    {
        this.drefesLeagueId = drefesLeagueId;
    }
    public override string RequestPath
    {
        get { return String.Format("/drefes/leagues/{0}/rivals", drefesLeagueId); }
    }
    public override Dictionary<string, object> CreateQueryDictionary()
    {
        return null;
    }
    public override ServerResponse CreateResponse()
    {
        return new DrefesLeagueRivalsResponse();
    }
}
