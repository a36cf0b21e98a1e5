/*
 * POST request to /raid_lives/{id}/refuse, using the string id as given, with a null query
 * dictionary and a RaidLiveRefuseResponse for the reply.
 */
using System.Collections.Generic;

public class RaidLiveRefuseRequest : ServerRequest
{
	private string id;

	public RaidLiveRefuseRequest(string id)
	{
		this.id = id;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("/raid_lives/{0}/refuse", id);
		}
	}

	public override MethodType MethodType
	{
		get
		{
			return MethodType.POST;
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new RaidLiveRefuseResponse();
	}
}
