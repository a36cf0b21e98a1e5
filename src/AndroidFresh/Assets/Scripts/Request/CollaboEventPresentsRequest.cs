/*
 * Describes the request for a collabo event's presents. The path is built from the event id, no
 * query dictionary is supplied, and the reply is read into a new CollaboEventPresentsResponse.
 */
using System;
using System.Collections.Generic;

public class CollaboEventPresentsRequest : ServerRequest
{
    int id;

    public CollaboEventPresentsRequest(int id){
        this.id = id;
    }

    public override string RequestPath {
        get {
            // For id 3 the path becomes /collabo_events/3/presents.
            return String.Format("/collabo_events/{0}/presents", this.id.ToString());
        }
    }

    public override Dictionary<string, object> CreateQueryDictionary ()
    {
        return null;
    }

    public override ServerResponse CreateResponse ()
    {
        return new CollaboEventPresentsResponse ();
    }
}
