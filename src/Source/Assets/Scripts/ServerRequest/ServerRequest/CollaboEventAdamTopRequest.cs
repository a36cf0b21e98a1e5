/*
 * Requests the collaboration event top data at a fixed path with no id or query values, and parses
 * the reply as CollaboEventAdamTopResponse.
 */
using System.Collections.Generic;

public class CollaboEventAdamTopRequest : ServerRequest
{
	public CollaboEventAdamTopRequest()
	{
	}

	public override string RequestPath
	{
		get
		{
			return "/collabo_events/adam_top";
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new CollaboEventAdamTopResponse();
	}
}
