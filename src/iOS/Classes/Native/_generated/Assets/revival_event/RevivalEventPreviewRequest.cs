/*
 * Request for /revival_events/{revivalEventId}/preview with the method type left to ServerRequest,
 * a null query dictionary and a RevivalEventPreviewResponse for the reply.
 */
using System.Collections.Generic;

public class RevivalEventPreviewRequest : ServerRequest
{
	private int revivalEventId;

	public RevivalEventPreviewRequest(int revivalEventId)
	{
		this.revivalEventId = revivalEventId;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("/revival_events/{0}/preview", revivalEventId.ToString());
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new RevivalEventPreviewResponse();
	}
}
