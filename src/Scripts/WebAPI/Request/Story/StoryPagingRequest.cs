/*
 * Asks /stories/show_stories for the stories whose ids are in StoryIds and parses the reply as a
 * StoryPagingResponse.
 */
using System.Collections.Generic;

public class StoryPagingRequest : ServerRequest
{
	public StoryPagingRequest() 
	{
		
	}
		
	public override string RequestPath { get { return "/stories/show_stories"; } }

	public List<int> StoryIds { get; set; }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		// The whole list is passed under the "[]"-suffixed key. A null StoryIds is stored as a
		// null value.
		return new Dictionary<string, object>() { { ValueKey.StoryIds, StoryIds } };
	}

	public override ServerResponse CreateResponse()
	{
		return new StoryPagingResponse();
	}

	private class ValueKey
	{
		public static readonly string StoryIds = "story_ids[]";
	}
}
