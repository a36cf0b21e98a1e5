/*
 * Describes a fixed-path request to "/collabo_events/eden_top" that builds no parameters and
 * leaves the HTTP method to ServerRequest.
 */
using System.Collections.Generic;

public class CollaboEventEdenTopRequest : ServerRequest
{
    public CollaboEventEdenTopRequest()
    {
    }

    public override string RequestPath
    {
        get
        {
            return "/collabo_events/eden_top";
        }
    }

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        // Returns null instead of an empty dictionary.
        return null;
    }

    public override ServerResponse CreateResponse()
    {
        return new CollaboEventEdenTopResponse();
    }
}
