/*
 * Server request for the next quiz of one collaboration event. The id fills the path, so id 12
 * gives "/collabo_events/12/next_quiz". It sends no query, and the reply parses as
 * CollaboEventNextQuizResponse.
 */
using System;
using System.Collections.Generic;

public class CollaboEventNextQuizRequest : ServerRequest
{
    int id;

    public CollaboEventNextQuizRequest(int id){
        this.id = id;
    }

    public override string RequestPath {
        get {
            return String.Format("/collabo_events/{0}/next_quiz", this.id.ToString());
        }
    }
    
    public override Dictionary<string, object> CreateQueryDictionary ()
    {
        return null;
    }

    public override ServerResponse CreateResponse ()
    {
        return new CollaboEventNextQuizResponse ();
    }
}
