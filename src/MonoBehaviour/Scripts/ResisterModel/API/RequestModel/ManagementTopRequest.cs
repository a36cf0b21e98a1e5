/*
 * Fetches the management top data with no parameters, and pairs the call with a
 * ManagementTopResponse.
 */
using System.Collections.Generic;

public class ManagementTopRequest : ServerRequest
{
    public override string RequestPath => "/management/top";

    public override Dictionary<string, object> CreateQueryDictionary() => null;

    public override ServerResponse CreateResponse() => new ManagementTopResponse();
}
