/*
 * Server request for the collaboration event top at a fixed path, with no query parameters, whose
 * reply is parsed as CollaboEventTotoTopResponse.
 */
using System.Collections.Generic;

public class CollaboEventTotoTopRequest : ServerRequest
{
    public CollaboEventTotoTopRequest (){

    }

    public override string RequestPath {
        get {
            return "/collabo_events/toto_top";
        }
    }
    
    public override Dictionary<string, object> CreateQueryDictionary ()
    {
        return null;
    }

    public override ServerResponse CreateResponse ()
    {
        return new CollaboEventTotoTopResponse ();
    }
}
