/*
 * Requests one collabo campaign by id at /collabo_campaigns/{id}. It keeps the base class's
 * method, sends no query parameters, and CollaboCampaignResponse reads the reply.
 */
using System.Collections.Generic;

public class CollaboCampaignRequest : ServerRequest
{
	private int id;

	public CollaboCampaignRequest(int id)
	{
		this.id = id;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("/collabo_campaigns/{0}", id.ToString());
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new CollaboCampaignResponse();
	}
}
