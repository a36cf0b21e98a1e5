/// <summary>
/// Inherits from LoginAttentionGroupDetailRequest, passing the id to its constructor, and overrides
/// only CreateResponse so the reply is read as a LoginAttentionGroupCdCountdownResponse.
/// </summary>
public class LoginAttentionGroupCdCountdownRequest : LoginAttentionGroupDetailRequest
{
    public LoginAttentionGroupCdCountdownRequest(int id) : base(id)
    {
    }

    public override ServerResponse CreateResponse() => new LoginAttentionGroupCdCountdownResponse();
}
