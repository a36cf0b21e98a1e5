/*
 * Requests one story chapter by id at /chapters/{id}, keeping the base class's method and sending
 * no query; StoryChapterDetailResponse reads the reply.
 */
using System.Collections.Generic;

public class StoryChapterDetailRequest : ServerRequest
{
	private int id;

	public StoryChapterDetailRequest(int id)
	{
		this.id = id;
	}

	public override string RequestPath { get { return string.Format("/chapters/{0}", id.ToString()); } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new StoryChapterDetailResponse();
	}
}
