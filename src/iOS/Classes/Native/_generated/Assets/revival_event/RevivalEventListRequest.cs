/*
 * Fetches revival events with a parameterless GET to /revival_events and parses the reply as a
 * RevivalEventListResponse.
 */
using System.Collections.Generic;

public class RevivalEventListRequest : ServerRequest
{
	public override string RequestPath
	{
		get
		{
			return "/revival_events";
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new RevivalEventListResponse();
	}
}
