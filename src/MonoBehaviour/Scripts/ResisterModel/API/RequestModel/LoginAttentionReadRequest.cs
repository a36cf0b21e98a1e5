/*
 * Marks one day of a login attention as read, with the attention id in the path and the day in the
 * query, and pairs the call with a LoginAttentionReadResponse.
 */
using System.Collections.Generic;

public class LoginAttentionReadRequest : ServerRequest
{
    private int id;
    private int day;

    public LoginAttentionReadRequest(int id, int day)
    {
        this.id = id;
        this.day = day;
    }

    /// <summary>
    /// The id goes into the path, not the query. For example, id 12 gives
    /// "/login_attentions/12/read".
    /// </summary>
    public override string RequestPath => string.Format("/login_attentions/{0}/read", (object)this.id.ToString());

    /// <summary>
    /// The day is the only query value and is sent as a string.
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary() => new Dictionary<string, object>
    {
        {
            ValueKey.Day,
            this.day.ToString()
        }
    };

    public override ServerResponse CreateResponse() => new LoginAttentionReadResponse();

    private class ValueKey
    {
        public static readonly string Day = "day";
    }
}
