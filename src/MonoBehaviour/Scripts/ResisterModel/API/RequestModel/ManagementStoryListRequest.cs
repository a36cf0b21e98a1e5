/*
 * Fetches management stories, optionally only the locked ones, and pairs the call with a
 * ManagementStoryListResponse.
 */
using System.Collections.Generic;

public class ManagementStoryListRequest : ServerRequest
{
    public bool LockedOnly { get; set; }

    public override string RequestPath => "/management/stories";

    /// <summary>
    /// locked_only is always sent as a bool. It is false unless the property was set before this is
    /// called.
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary() => new Dictionary<string, object>
    {
        {
            ValueKey.LockedOnly,
            this.LockedOnly
        }
    };

    public override ServerResponse CreateResponse() => new ManagementStoryListResponse();

    private class ValueKey
    {
        public static readonly string LockedOnly = "locked_only";
    }
}
