/*
 * Asks /drefeses for the Drefes list, sending an empty but non-null query dictionary, and expects
 * a DrefesTopResponse.
 */
using System.Collections.Generic;

public class DrefesTopRequest : ServerRequest
{
	public DrefesTopRequest()
	{
	}

	public override string RequestPath
	{
		get
		{
			return "/drefeses";
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>();
	}

	public override ServerResponse CreateResponse()
	{
		return new DrefesTopResponse();
	}
	
	private class ValueKey
	{
	}
}
