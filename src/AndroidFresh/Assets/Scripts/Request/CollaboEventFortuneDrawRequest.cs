/*
 * Describes the request that draws a collabo event fortune. It sends a POST to a path built from
 * the event id, supplies no query dictionary, and reads the reply into a new
 * CollaboEventFortuneDrawResponse.
 */
using System;
using System.Collections.Generic;

public class CollaboEventFortuneDrawRequest : ServerRequest
{
    int id;

    public CollaboEventFortuneDrawRequest(int id){
        this.id = id;
    }

    public override string RequestPath {
        get {
            // For id 7 the path becomes /collabo_events/7/draw_fortune.
            return String.Format("/collabo_events/{0}/draw_fortune", this.id.ToString());
        }
    }

    public override MethodType MethodType {
        get {
            // Drawing changes server state, so this request overrides the method type with POST.
            return MethodType.POST;
        }
    }

    public override Dictionary<string, object> CreateQueryDictionary ()
    {
        return null;
    }

    public override ServerResponse CreateResponse ()
    {
        return new CollaboEventFortuneDrawResponse ();
    }
}
