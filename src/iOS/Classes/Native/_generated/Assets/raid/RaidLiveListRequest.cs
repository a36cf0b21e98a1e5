/*
 * Fetches the raid live list with a parameterless GET to /raid_lives and parses it as a
 * RaidLiveListResponse.
 */
using System.Collections.Generic;

public class RaidLiveListRequest : ServerRequest
{
	public override string RequestPath
	{
		get
		{
			return "/raid_lives";
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new RaidLiveListResponse();
	}

	private class ValueKey
	{
	}
}
