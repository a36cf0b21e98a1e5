/*
 * Fetches the management activity list with no parameters, and pairs the call with a
 * ManagementActivityListResponse.
 */
using System.Collections.Generic;

public class ManagementActivityListRequest : ServerRequest
{
    public override string RequestPath => "/management/activities";

    public override Dictionary<string, object> CreateQueryDictionary() => null;

    public override ServerResponse CreateResponse() => new ManagementActivityListResponse();
}
