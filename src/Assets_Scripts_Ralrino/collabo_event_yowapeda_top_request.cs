/*
 * Describes a parameterless request to "/collabo_event_yowapeda/top". It leaves the HTTP method to
 * ServerRequest and reads the reply into CollaboEventYowapedaTopResponse.
 */
using System.Collections.Generic;

public class CollaboEventYowapedaTopRequest : ServerRequest
{
    public CollaboEventYowapedaTopRequest()
    {
    }

    public override string RequestPath
    {
        get
        {
            return "/collabo_event_yowapeda/top";
        }
    }

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        return null;
    }

    public override ServerResponse CreateResponse()
    {
        return new CollaboEventYowapedaTopResponse();
    }
}
