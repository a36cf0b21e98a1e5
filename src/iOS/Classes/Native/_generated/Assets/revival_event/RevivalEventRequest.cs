/*
 * Request for /revival_events/{revivalEventId} with the method type left to ServerRequest, a null
 * query dictionary and a RevivalEventResponse for the reply.
 */
using System.Collections.Generic;

public class RevivalEventRequest : ServerRequest
{
	private int revivalEventId;

	public RevivalEventRequest(int revivalEventId)
	{
		this.revivalEventId = revivalEventId;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("/revival_events/{0}", revivalEventId.ToString());
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new RevivalEventResponse();
	}
}
