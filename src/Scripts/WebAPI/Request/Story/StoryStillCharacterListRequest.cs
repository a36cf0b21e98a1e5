/*
 * Requests the still character list at /stills/characters with no parameters and parses the reply
 * as a StoryStillCharacterListResponse.
 */
using System.Collections.Generic;

public class StoryStillCharacterListRequest : ServerRequest
{
	public StoryStillCharacterListRequest()
	{
		
	}

	public override string RequestPath { get { return "/stills/characters"; } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new StoryStillCharacterListResponse();
	}
}
