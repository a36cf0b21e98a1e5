/*
 * Reads the user item entity from the payload's "user_item" entry.
 */
using System.Collections;

public class UserItemConsumeResponse : ServerResponse
{
	public UserItem UserItem { get; private set; }

	protected override void AfterInitialize (IDictionary dictionary)
	{
		UserItem = dictionary.ConvertToEntity<UserItem> (ValueKey.UserItem);
	}

	class ValueKey
	{
		public static readonly string UserItem = "user_item";
	}
}
