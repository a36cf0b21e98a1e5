/*
 * Reads the user item and the user background entities, which arrive together under "user_item"
 * and "user_background".
 */
using System.Collections;

public class UserBackgroundReleaseResponse : ServerResponse
{
	public UserItem UserItem { get; private set; }
	public UserBackground UserBackground { get; private set; }
			
	protected override void AfterInitialize (IDictionary dictionary)
	{
		UserItem = dictionary.ConvertToEntity<UserItem> (ValueKey.UserItem);
		UserBackground = dictionary.ConvertToEntity<UserBackground> (ValueKey.UserBackground);
	}

	class ValueKey
	{
		public static readonly string UserItem = "user_item";
		public static readonly string UserBackground = "user_background";
	}
}
