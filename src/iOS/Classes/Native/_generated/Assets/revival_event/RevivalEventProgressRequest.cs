/*
 * Request for /revival_events/{revivalEventId}/progress with the method type left to
 * ServerRequest, a null query dictionary and a RevivalEventProgressResponse for the reply.
 */
using System.Collections.Generic;

public class RevivalEventProgressRequest : ServerRequest
{
	private int revivalEventId;

	public RevivalEventProgressRequest(int revivalEventId)
	{
		this.revivalEventId = revivalEventId;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("/revival_events/{0}/progress", revivalEventId.ToString());
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new RevivalEventProgressResponse();
	}
}
