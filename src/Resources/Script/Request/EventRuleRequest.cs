/*
 * Builds the request for the rules of one normal event, given its id, using the path
 * "/event/normal/{id}/rule". No query parameters are sent, and the reply is parsed as an
 * EventRuleResponse.
 */
using System.Collections.Generic;

public class EventRuleRequest : ServerRequest
{
	private int id;

	public EventRuleRequest(int id)
	{
		this.id = id;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("/event/normal/{0}/rule", id.ToString());
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new EventRuleResponse();
	}
}
