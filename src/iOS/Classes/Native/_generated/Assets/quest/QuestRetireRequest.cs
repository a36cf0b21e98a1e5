/*
 * Posts to quests/retire with no parameters and uses an EmptyResponse as its reply object.
 */
using System.Collections.Generic;

public class QuestRetireRequest : ServerRequest
{
	public override string RequestPath
	{
		get
		{
			return "quests/retire";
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
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new EmptyResponse();
	}
}
