/*
 * Holds the UserSetting converted in AfterInitialize from user_setting. Both the settings fetch
 * request and the settings update request answer with this type.
 */
using System.Collections;

public class UserSettingResponse : ServerResponse
{
	public UserSettingResponse()
	{
	}

	public UserSetting UserSetting {
		get;
		set;
	}

	protected override void AfterInitialize(IDictionary dictionary)
	{
		UserSetting = dictionary.ConvertToEntity<UserSetting>(ValueKey.UserSetting);
	}
	
	private class ValueKey
	{
		public static readonly string UserSetting = "user_setting";
	}
}
