/*
 * Builds the request for one event announcement, given its id, using the path
 * "/event_announces/{id}". No query parameters are sent, and the reply is parsed as an
 * EventAnnounceResponse.
 */
using System.Collections.Generic;

public class EventAnnounceRequest : ServerRequest
{
	private int id;

	public EventAnnounceRequest(int id)
	{
		this.id = id;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("/event_announces/{0}", id.ToString());
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new EventAnnounceResponse();
	}
}
