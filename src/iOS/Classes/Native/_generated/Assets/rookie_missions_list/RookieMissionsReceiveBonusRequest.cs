/*
 * POST request to /rookie_missions/{id}/receive_bonus, formatted from the int id, with a null
 * query dictionary and a RookieMissionsReceiveBonusResponse created for the reply.
 */
using System.Collections.Generic;

public class RookieMissionsReceiveBonusRequest : ServerRequest
{
	private int id;

	public RookieMissionsReceiveBonusRequest(int id)
	{
		this.id = id;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("/rookie_missions/{0}/receive_bonus", id.ToString());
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
		return new RookieMissionsReceiveBonusResponse();
	}
}
