/*
 * Requests the info list from "/infos" with no query values, and pairs the call with an
 * InfoListResponse.
 */
using System.Collections.Generic;

public class InfoListRequest : ServerRequest
{
    public int id;

    public override string RequestPath => "/infos";

    /// <summary>
    /// Returns null rather than an empty dictionary to mean no parameters.
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary() => null;

    public override ServerResponse CreateResponse() => new InfoListResponse();

    private class ValueKey
    {
    }
}
