/*
 * Lists the user's presents, optionally for one page, and pairs the call with a
 * PresentListResponse.
 */
using System.Collections.Generic;

public class PresentListRequest : ServerRequest
{
    /// <summary>
    /// Null means no page is requested.
    /// </summary>
    public int? Page;

    public override string RequestPath => "/user/presents";

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        var page = this.Page;
        // With no page set this returns null, not an empty dictionary. Page 2 gives {"page": "2"}.
        if (page.HasValue)
        {
            return new Dictionary<string, object>
            {
                {
                    ValueKey.Page,
                    this.Page.Value.ToString()
                }
            };
        }
        return null;
    }
    public override ServerResponse CreateResponse() => new PresentListResponse();

    private class ValueKey
    {
        public static readonly string Page = "page";
    }
}
