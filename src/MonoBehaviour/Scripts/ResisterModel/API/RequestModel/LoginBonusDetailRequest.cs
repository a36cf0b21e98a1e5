/*
 * Builds the server request for a single login bonus, given its id. The id goes into the path
 * "/login_bonuses/{id}". No query parameters are sent, and the reply is parsed as a
 * LoginBonusDetailResponse.
 */
using System.Collections.Generic;

public class LoginBonusDetailRequest : ServerRequest
{
    private int id;

    public LoginBonusDetailRequest(int id)
    {
        this.id = id;
    }

    public override string RequestPath => string.Format("/login_bonuses/{0}", (object)this.id.ToString());

    public override Dictionary<string, object> CreateQueryDictionary() => null;

    public override ServerResponse CreateResponse() => new LoginBonusDetailResponse();
}
