/*
 * Requests the event-and-gacha chapter listing at /chapters/event_and_gacha with no query
 * parameters and parses the reply as a StoryChapterEventAndGachaListResponse.
 */
using System.Collections.Generic;

public class StoryChapterEventAndGachaListRequest : ServerRequest 
{
	public StoryChapterEventAndGachaListRequest()
	{
		
	}

	public override string RequestPath { get { return "/chapters/event_and_gacha"; } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new StoryChapterEventAndGachaListResponse();
	}
}
