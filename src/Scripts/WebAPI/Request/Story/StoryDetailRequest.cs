/*
 * Requests one story by id at /stories/{id}, keeping the base class's method and sending no query;
 * StoryDetailResponse reads the reply.
 */
using System.Collections.Generic;

public class StoryDetailRequest : ServerRequest
{
	private int id;

	public StoryDetailRequest(int id)
	{
		this.id = id;
	}

	public override string RequestPath { get { return string.Format("/stories/{0}", id.ToString()); } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new StoryDetailResponse();
	}
}
