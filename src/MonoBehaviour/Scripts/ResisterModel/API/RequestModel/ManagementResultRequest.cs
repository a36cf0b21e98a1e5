/*
 * Fetches the result for one management id, sent as a string in the query, and pairs the call with
 * a ManagementResultResponse.
 */
using System.Collections.Generic;

public class ManagementResultRequest : ServerRequest
{
    private int managementId;

    public ManagementResultRequest(int managementId) => this.managementId = managementId;

    public override string RequestPath => "/management/result";

    /// <summary>
    /// The management id is the only parameter, stored as its string form.
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary() => new Dictionary<string, object>
    {
        {
            ValueKey.ManagementId,
            this.managementId.ToString()
        }
    };

    public override ServerResponse CreateResponse() => new ManagementResultResponse();

    private class ValueKey
    {
        public static readonly string ManagementId = "management_id";
    }
}
