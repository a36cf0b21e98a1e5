/*
 * Builds the request for one gacha group, given its id, using the path "gacha_groups/{id}". No
 * query parameters are sent, and the reply is parsed as a GachaGroupDetailResponse.
 */
using System.Collections.Generic;

public class GachaGroupDetailRequest : ServerRequest
{
	private int id;

	public GachaGroupDetailRequest(int id)
	{
		this.id = id;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("gacha_groups/{0}", id.ToString());
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new GachaGroupDetailResponse();
	}
}
