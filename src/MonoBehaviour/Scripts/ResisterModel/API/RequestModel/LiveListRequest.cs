/*
 * Fetches the live list from "/lives" with no parameters, and pairs the call with a
 * LiveListResponse.
 */
using System.Collections.Generic;

public class LiveListRequest : ServerRequest
{

    public override string RequestPath => "/lives";


    public override Dictionary<string, object> CreateQueryDictionary() => null;


    public override ServerResponse CreateResponse() => new LiveListResponse();

    private class ValueKey
    {
    }
}
