/*
 * Fetches the plan for one management id, sent as a string in the query, and pairs the call with a
 * ManagementPlanResponse.
 */
using System.Collections.Generic;

public class ManagementPlanRequest : ServerRequest
{
    private int managementId;

    public ManagementPlanRequest(int managementId) => this.managementId = managementId;

    public override string RequestPath => "/management/plan";

    /// <summary>
    /// The management id is the only parameter and goes into the query, not the path.
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary() => new Dictionary<string, object>
    {
        {
            ValueKey.ManagementId,
            this.managementId.ToString()
        }
    };

    public override ServerResponse CreateResponse() => new ManagementPlanResponse();

    private class ValueKey
    {
        public static readonly string ManagementId = "management_id";
    }
}
