/*
 * Fetches grades for one drefes event. The id is formatted into the path, so 4 gives
 * "/drefes/events/4/grades". CreateQueryDictionary returns null.
 */
using System.Collections.Generic;

public class DrefesEventGradesRequest : ServerRequest
{
    public DrefesEventGradesRequest(int drefesEventId)
	{
		this.drefesEventId = drefesEventId;
	}

	private int drefesEventId;

	public override string RequestPath 
	{
		get { return string.Format("/drefes/events/{0}/grades", this.drefesEventId); }
	}
				
	public override Dictionary<string,object> CreateQueryDictionary() 
	{
		return null;
	}
				
	public override ServerResponse CreateResponse() 
	{
        return new DrefesEventGradesResponse();
	}
}
