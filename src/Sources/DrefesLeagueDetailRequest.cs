/*
 * Fetches details of one drefes league by formatting its id straight into the path, so id 7 gives
 * /drefes/leagues/7. No parameters are sent.
 */
using System.Collections.Generic;

public class DrefesLeagueDetailRequest : ServerRequest
{
    int drefesLeagueId = 0;
    public DrefesLeagueDetailRequest(int drefesLeagueId)
    {
        this.drefesLeagueId = drefesLeagueId;
    }
    public override string RequestPath
    {
        get { return string.Format("/drefes/leagues/{0}", drefesLeagueId); }
    }
    public override Dictionary<string, object> CreateQueryDictionary()
    {
        return null;
    }
    public override ServerResponse CreateResponse()
    {
        return new DrefesLeagueDetailResponse();
    }
}
