/*
 * Request for /revival_events/{revivalEventId}/point_bonuses with the method type left to
 * ServerRequest, a null query dictionary and a RevivalEventPointBonusesResponse for the reply.
 */
using System.Collections.Generic;

public class RevivalEventPointBonusesRequest : ServerRequest
{
	private int revivalEventId;

	public RevivalEventPointBonusesRequest(int revivalEventId)
	{
		this.revivalEventId = revivalEventId;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("/revival_events/{0}/point_bonuses", revivalEventId.ToString());
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new RevivalEventPointBonusesResponse();
	}
}
