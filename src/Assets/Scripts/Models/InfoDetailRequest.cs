/*
 * Fetches one info notice by id, e.g. 12 gives /infos/12. It sends a null query and expects an
 * InfoDetailResponse.
 */
using System.Collections.Generic;

public class InfoDetailRequest : ServerRequest
{
	public int id;
	
	public InfoDetailRequest(int id)
	{
		this.id = id;
	}
	
	public override string RequestPath
	{
		get
		{
			return "/infos/" + id.ToString();
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new InfoDetailResponse();
	}

	private class ValueKey
	{
	}
}
