/*
 * Builds the request for one election, given its id, using the path "/elections/{id}". No query
 * parameters are sent, and the reply is parsed as an ElectionResponse.
 */
using System.Collections.Generic;

public class ElectionRequest : ServerRequest
{
	private int id;

	public ElectionRequest(int id)
	{
		this.id = id;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("/elections/{0}", id.ToString());
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new ElectionResponse();
	}
}
