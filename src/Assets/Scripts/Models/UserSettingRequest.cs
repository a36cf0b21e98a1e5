/*
 * Requests /settings/user with a null query; the reply is parsed as a UserSettingResponse.
 */
using System.Collections.Generic;

public class UserSettingRequest : ServerRequest
{
	public UserSettingRequest()
	{
	}

	public override string RequestPath
	{
		get
		{
			return "/settings/user";
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new UserSettingResponse();
	}
	
	private class ValueKey
	{
	}
}
