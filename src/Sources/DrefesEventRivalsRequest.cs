/*
 * Fetches the rivals of one drefes event by formatting the event id into the path. It sends no
 * parameters, since CreateQueryDictionary returns null, and creates DrefesEventRivalsResponse for
 * the reply.
 */
using System;
using System.Collections.Generic;

public class DrefesEventRivalsRequest : ServerRequest
{
    int drefesEventId = 0;
    public DrefesEventRivalsRequest(int drefesEventId)
    {
        this.drefesEventId = drefesEventId;
    }
    public override string RequestPath
    {
        get { return String.Format("/drefes/events/{0}/rivals", drefesEventId); }
    }
    public override Dictionary<string, object> CreateQueryDictionary()
    {
        return null;
    }
    public override ServerResponse CreateResponse()
    {
        return new DrefesEventRivalsResponse();
    }
}
