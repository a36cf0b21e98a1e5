/*
 * Requests /stories/top with no query parameters and parses the reply into a StoryTopResponse.
 */
using System.Collections.Generic;

public class StoryTopRequest : ServerRequest 
{
	public StoryTopRequest()
	{
	}

	public override string RequestPath { get { return "/stories/top"; } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new StoryTopResponse();
	}
}
