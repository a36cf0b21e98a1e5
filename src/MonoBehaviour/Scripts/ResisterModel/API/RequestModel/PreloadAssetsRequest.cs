/*
 * Requests the asset preload list with no parameters, and pairs the call with a
 * PreloadAssetsResponse.
 */
using System.Collections.Generic;

public class PreloadAssetsRequest : ServerRequest
{
    public override string RequestPath => "/assets/preload";

    /// <summary>
    /// Returns an empty dictionary rather than null to mean no parameters.
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary() => new Dictionary<string, object>();

    public override ServerResponse CreateResponse() => new PreloadAssetsResponse();
}
