/*
 * Fetches rookie missions with a parameterless GET to /rookie_missions and parses the reply as a
 * RookieMissionsListResponse.
 */
using System.Collections.Generic;

public class RookieMissionsListRequest : ServerRequest
{
	public override string RequestPath
	{
		get
		{
			return "/rookie_missions";
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new RookieMissionsListResponse();
	}

	private class ValueKey
	{

	}
}
