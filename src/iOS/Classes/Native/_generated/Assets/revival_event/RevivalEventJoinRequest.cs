/*
 * POST request to /revival_events/{revivalEventId}/join, formatted from the int id, with a null
 * query dictionary; the reply object is an EmptyResponse.
 */
using System.Collections.Generic;

public class RevivalEventJoinRequest : ServerRequest
{
	private int revivalEventId;

	public RevivalEventJoinRequest(int revivalEventId)
	{
		this.revivalEventId = revivalEventId;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("/revival_events/{0}/join", revivalEventId.ToString());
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
		return new EmptyResponse();
	}
}
