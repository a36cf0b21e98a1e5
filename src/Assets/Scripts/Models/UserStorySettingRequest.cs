using System.Collections.Generic;

public class UserStorySettingRequest : ServerRequest
{
	public UserStorySettingRequest()
	{
	}

	public override string RequestPath
	{
		get
		{
			return "/settings/story";
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		// The reply is read into an EmptyResponse; no story setting model is built.
		return new EmptyResponse();
	}
	
	private class ValueKey
	{
	}
}
