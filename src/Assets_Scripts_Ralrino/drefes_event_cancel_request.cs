/*
 * Server request that cancels the given event, sent as a POST with no query values and answered by
 * an empty response.
 */
using System.Collections.Generic;

public class DrefesEventCancelRequest : ServerRequest
{
    public DrefesEventCancelRequest(int drefesEventId)
	{
		this.drefesEventId = drefesEventId;
	}

	private int drefesEventId;

	public override string RequestPath 
	{
		// ID 12 gives "/drefes/events/12/cancel".
		get { return string.Format("/drefes/events/{0}/cancel", this.drefesEventId); }
	}

	public override MethodType MethodType
	{
		get { return MethodType.POST; }
	}
				
	public override Dictionary<string,object> CreateQueryDictionary() 
	{
		return null;
	}
				
	public override ServerResponse CreateResponse() 
	{
        return new EmptyResponse();
	}
}
