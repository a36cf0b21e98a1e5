/*
 * Requests the user's BGM list from /user/bgms with no parameters and produces a BgmListResponse.
 */
using System.Collections.Generic;

public class BgmListRequest : ServerRequest
{
	public BgmListRequest()
	{
	}

	public override string RequestPath { get { return "/user/bgms"; } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new BgmListResponse();
	}
}
