/*
 * Sends a POST to a collabo campaign's receive_bonus path with no query parameters, and
 * CollaboCampaignReceiveBonusResponse reads the reply.
 */
using System.Collections.Generic;

public class CollaboCampaignReceiveBonusRequest : ServerRequest
{
	private int id;

	public CollaboCampaignReceiveBonusRequest(int id)
	{
		this.id = id;
	}

	public override string RequestPath
	{
		get
		{
			// For example, id 12 gives /collabo_campaigns/12/receive_bonus.
			return string.Format("/collabo_campaigns/{0}/receive_bonus", id.ToString());
		}
	}

	public override MethodType MethodType
	{
		get
		{
			return MethodType.POST;
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new CollaboCampaignReceiveBonusResponse();
	}
}
