/*
 * Fetches the special campaign top with a parameterless GET and parses the reply as a
 * SpecialStoryTopResponse.
 */
using System.Collections.Generic;

public class SpecialStoryTopRequest : ServerRequest
{
	public override string RequestPath
	{
		get
		{
			return "/stories/special_campaign_top";
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new SpecialStoryTopResponse();
	}
}
