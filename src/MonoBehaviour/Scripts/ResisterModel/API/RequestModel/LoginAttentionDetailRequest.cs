/*
 * Builds the server request for a single login attention, given its id. The id goes into the path,
 * for example id 12 gives "/login_attentions/12". No query parameters are sent, and the reply is
 * parsed as a LoginAttentionDetailResponse.
 */
using System.Collections.Generic;

public class LoginAttentionDetailRequest : ServerRequest
{
    private int id;

    public LoginAttentionDetailRequest(int id)
    {
        this.id = id;
    }

    public override string RequestPath => string.Format("/login_attentions/{0}", (object)this.id.ToString());

    public override Dictionary<string, object> CreateQueryDictionary() => null;

    public override ServerResponse CreateResponse() => new LoginAttentionDetailResponse();
}
