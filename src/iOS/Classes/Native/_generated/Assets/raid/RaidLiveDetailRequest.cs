/*
 * Request for /raid_lives/{id}, using the string id as given, with a null query dictionary and a
 * RaidLiveDetailResponse for the reply.
 */
using System.Collections.Generic;

public class RaidLiveDetailRequest : ServerRequest
{
	private string id;

	public RaidLiveDetailRequest(string id)
	{
		this.id = id;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("/raid_lives/{0}", id);
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new RaidLiveDetailResponse();
	}
}
