/*
 * POSTs changes to /settings/user, copying the name and introduction out of the given UserSetting
 * when it is constructed. The reply is a UserSettingResponse.
 */
using System.Collections.Generic;

public class UserSettingUpdateRequest : ServerRequest
{
	private string name;
	private string introduction;

	public UserSettingUpdateRequest(UserSetting userSetting)
	{
		// Read once here, so later reassignments on userSetting are not sent.
		name = userSetting.Name;
		introduction = userSetting.Introduction;
	}

	public override string RequestPath
	{
		get
		{
			return "/settings/user";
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
		Dictionary<string, object> dic = new Dictionary<string, object>();
		
		// Null fields are left out; e.g. a null introduction sends only name, and if both are null
		// the dictionary is empty.
		if (name != null)
		{
			dic.Add(ValueKey.Name, name);
		}
		if (introduction != null)
		{
			dic.Add(ValueKey.Introduction, introduction);
		}
		
		return dic;
	}

	public override ServerResponse CreateResponse()
	{
		return new UserSettingResponse();
	}
	
	private class ValueKey
	{
		public static readonly string Name = "name";
		public static readonly string Introduction = "introduction";
	}
}
