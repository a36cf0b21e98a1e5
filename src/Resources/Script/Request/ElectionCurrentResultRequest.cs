/*
 * Builds the request for an election's current result, given the election id, using the path
 * "/elections/{id}/current_result". No query parameters are sent, and the reply is parsed as an
 * ElectionCurrentResultResponse.
 */
using System.Collections.Generic;

public class ElectionCurrentResultRequest : ServerRequest
{
	private int id;

	public ElectionCurrentResultRequest(int id)
	{
		this.id = id;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("/elections/{0}/current_result", id.ToString());
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new ElectionCurrentResultResponse();
	}
}
