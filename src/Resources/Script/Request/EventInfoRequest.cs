/*
 * Fetches info for one normal event. The id travels only in the path, and CreateQueryDictionary
 * returns null rather than an empty dictionary.
 */
using System.Collections.Generic;

public class EventInfoRequest : ServerRequest
{
	private int id = 1;
	public EventInfoRequest(int id)
	{
		this.id = id;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("/event/normal/{0}/info", id.ToString());
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new EventInfoResponse();
	}

	private class ValueKey
	{
		public static readonly string Id = "id";
	}
}
