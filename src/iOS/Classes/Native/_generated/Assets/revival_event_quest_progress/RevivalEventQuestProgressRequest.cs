/*
 * Fetches the quest progress of one revival event with a parameterless GET; the event id is
 * written into the path.
 */
using System.Collections.Generic;

public class RevivalEventQuestProgressRequest : ServerRequest
{
	private int revivalEventId;

	public RevivalEventQuestProgressRequest(int revivalEventId)
	{
		this.revivalEventId = revivalEventId;
	}

	public override string RequestPath
	{
		get
		{
			// Example: event 7 gives /revival_events/7/quest_progress.
			return string.Format("/revival_events/{0}/quest_progress", revivalEventId.ToString());
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new RevivalEventQuestProgressResponse();
	}

	private class ValueKey
	{
	}
}
