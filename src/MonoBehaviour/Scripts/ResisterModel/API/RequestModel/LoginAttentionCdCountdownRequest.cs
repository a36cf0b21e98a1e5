/// <summary>
/// Inherits from LoginAttentionDetailRequest, passing the id to its constructor, and overrides only
/// CreateResponse so the reply is read as a LoginAttentionCdCountdownResponse.
/// </summary>
public class LoginAttentionCdCountdownRequest : LoginAttentionDetailRequest
{
    public LoginAttentionCdCountdownRequest(int id) : base(id)
    {
    }

    public override ServerResponse CreateResponse() => new LoginAttentionCdCountdownResponse();
}
