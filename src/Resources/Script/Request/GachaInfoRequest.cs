/*
 * Builds the request for the info of one gacha, given its id, using the path "gachas/{id}/info".
 * No query parameters are sent, and the reply is parsed as a GachaInfoResponse.
 */
using System.Collections.Generic;

public class GachaInfoRequest : ServerRequest
{
	private int id;

	public GachaInfoRequest(int id)
	{
		this.id = id;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("gachas/{0}/info", id.ToString());
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new GachaInfoResponse();
	}
}
