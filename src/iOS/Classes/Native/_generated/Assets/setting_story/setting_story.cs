/*
 * Posts a user name to /settings/story under user_name and uses an EmptyResponse as its reply
 * object.
 */
using System.Collections.Generic;

public class SettingStoryUpdateRequest : ServerRequest
{
	public string userName;

	public SettingStoryUpdateRequest(string userName)
	{
		this.userName = userName;
	}

	public override string RequestPath
	{
		get
		{
			return "/settings/story";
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
		var param = new Dictionary<string, object>();
		// Reads the public userName field when the dictionary is built, so a change made after
		// construction is what gets sent.
		param.Add(SettingStoryUpdateRequest.ValueKey.UserName, userName);
		return param;
	}

	public override ServerResponse CreateResponse()
	{
		return new EmptyResponse();
	}

	private class ValueKey
	{
		public static readonly string UserName = "user_name";
	}
}
