/*
 * Describes the server request for one collabo event's fortune details. The event id is embedded
 * in the path, no query dictionary is supplied, and the reply is read into a new
 * CollaboEventFortuneDetailResponse.
 */
using System;
using System.Collections.Generic;

public class CollaboEventFortuneDetailRequest : ServerRequest
{
    int id;

    public CollaboEventFortuneDetailRequest(int id){
        this.id = id;
    }

    public override string RequestPath {
        get {
            // For id 12 the path becomes /collabo_events/12/fortune.
            return String.Format("/collabo_events/{0}/fortune", this.id.ToString());
        }
    }

    public override Dictionary<string, object> CreateQueryDictionary ()
    {
        return null;
    }

    public override ServerResponse CreateResponse ()
    {
        return new CollaboEventFortuneDetailResponse ();
    }
}
