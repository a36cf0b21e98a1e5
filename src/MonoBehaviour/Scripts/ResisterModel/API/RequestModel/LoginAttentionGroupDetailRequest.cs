/*
 * Builds the server request for a single login attention group, given its id. The id goes into the
 * path "/login_attention_groups/{id}". No query parameters are sent, and the reply is parsed as a
 * LoginAttentionGroupDetailResponse.
 */
using System.Collections.Generic;

public class LoginAttentionGroupDetailRequest : ServerRequest
{
    private int id;

    public LoginAttentionGroupDetailRequest(int id)
    {
        this.id = id;
    }

    public override string RequestPath => string.Format("/login_attention_groups/{0}", (object)this.id.ToString());

    public override Dictionary<string, object> CreateQueryDictionary() => null;

    public override ServerResponse CreateResponse() => new LoginAttentionGroupDetailResponse();
}
