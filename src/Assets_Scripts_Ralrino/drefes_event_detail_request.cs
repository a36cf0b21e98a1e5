/*
 * Fetches the detail of one drefes event. The event id is embedded in the path, so 4 gives
 * "/drefes/events/4", and there are no parameters.
 */
using System.Collections.Generic;

public class DrefesEventDetailRequest : ServerRequest
{
    public DrefesEventDetailRequest(int drefesEventId)
	{
		this.drefesEventId = drefesEventId;
	}

	private int drefesEventId;

	public override string RequestPath 
	{
		get { return string.Format("/drefes/events/{0}", this.drefesEventId); }
	}
				
	public override Dictionary<string,object> CreateQueryDictionary() 
	{
		return null;
	}
				
	public override ServerResponse CreateResponse() 
	{
        return new DrefesEventDetailResponse();
	}
}
