/*
 * Sends a POST to /stories/{id}/release with no query parameters, and StoryReleaseResponse parses
 * the reply.
 */
using System.Collections.Generic;

public class StoryReleaseRequest : ServerRequest
{
	private int id;

	public StoryReleaseRequest(int id)
	{
		this.id = id;
	}

	public override MethodType MethodType { get { return MethodType.POST; } }
	public override string RequestPath { get { return string.Format("/stories/{0}/release", id.ToString()); } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new StoryReleaseResponse();
	}
}
