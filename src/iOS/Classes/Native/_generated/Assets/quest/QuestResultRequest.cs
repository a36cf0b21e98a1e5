/*
 * Posts to quests/result with an empty, non-null parameter dictionary and parses the reply as a
 * QuestResultResponse.
 */
using System.Collections.Generic;

public class QuestResultRequest : ServerRequest
{
	public override string RequestPath
	{
		get
		{
			return "quests/result";
		}
	}
	public override MethodType MethodType
	{
		get
		{
			return MethodType.POST;
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>();
	}

	public override ServerResponse CreateResponse()
	{
		return new QuestResultResponse();
	}

	private class ValueKey
	{
	}
}
