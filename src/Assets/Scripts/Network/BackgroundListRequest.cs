/*
 * Requests the user's background list from /user/backgrounds with no parameters and produces a
 * BackgroundListResponse.
 */
using System.Collections.Generic;

public class BackgroundListRequest : ServerRequest
{
	public BackgroundListRequest()
	{
	}

	public override string RequestPath { get { return "/user/backgrounds"; } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new BackgroundListResponse();
	}
}
