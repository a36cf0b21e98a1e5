/*
 * Fetches histories for one drefes event. The id is embedded in the path, so 4 gives
 * "/drefes/events/4/histories". No parameters are built and the method comes from ServerRequest.
 */
using System.Collections.Generic;

public class DrefesEventHistoriesRequest : ServerRequest
{
    public DrefesEventHistoriesRequest(int drefes_event_id)
    {
        this.drefes_event_id = drefes_event_id;
    }

    private int drefes_event_id;

    public override string RequestPath
    {
        get { return string.Format("/drefes/events/{0}/histories", this.drefes_event_id); }
    }

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        return null;
    }

    public override ServerResponse CreateResponse()
    {
        return new DrefesEventHistoriesResponse();
    }
}
