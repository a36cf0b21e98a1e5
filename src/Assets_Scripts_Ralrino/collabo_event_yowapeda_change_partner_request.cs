/*
 * Changes the partner character by POST. The path is fixed and holds no event id, unlike the
 * "/collabo_events/{id}" requests. The character id is the only input and is sent as a boxed int.
 */
using System.Collections.Generic;

public class CollaboEventYowapedaChangePartnerRequest : ServerRequest
{
    private class ValueKey
    {
        public static readonly string CharacterId = "character_id";
    }

    int characterId;

    public CollaboEventYowapedaChangePartnerRequest(int characterId)
    {
        this.characterId = characterId;
    }

    public override string RequestPath
    {
        get
        {
            // Constant path, so the character id reaches the server only through the parameter
            // dictionary.
            return "/collabo_event_yowapeda/change_partner";
        }
    }

    public override MethodType MethodType
    {
        get
        {
            return MethodType.POST;
        }
    }

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        return new Dictionary<string, object>(){
            { ValueKey.CharacterId, characterId }
        };
    }

    public override ServerResponse CreateResponse()
    {
        return new CollaboEventYowapedaChangePartnerResponse();
    }
}
