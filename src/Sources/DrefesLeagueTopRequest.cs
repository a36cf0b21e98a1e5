/*
 * Fetches the drefes league top data from a fixed path, taking no arguments and sending no
 * parameters. DrefesLeagueTopResponse is created to receive the reply.
 */
using System.Collections.Generic;

public class DrefesLeagueTopRequest : ServerRequest
{

    public DrefesLeagueTopRequest()
    {
    }

    public override string RequestPath
    {
        get
        {
            return "/drefes/leagues/top";
        }
    }

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        return null;
    }

    public override ServerResponse CreateResponse()
    {
        return new DrefesLeagueTopResponse();
    }
}
