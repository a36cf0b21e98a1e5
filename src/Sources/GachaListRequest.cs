/*
 * Fetches the gacha list from a fixed path with no constructor arguments. CreateQueryDictionary
 * returns null, and GachaListResponse is created for the reply.
 */
using System.Collections.Generic;

public class GachaListRequest : ServerRequest
{
    private class ValueKey
    {
    }
    public GachaListRequest()
    {
    }
    public override string RequestPath
    {
        get
        {
            return "/gachas";
        }
    }
    public override Dictionary<string, object> CreateQueryDictionary()
    {
        return null;
    }
    public override ServerResponse CreateResponse()
    {
        return new GachaListResponse();
    }
}
