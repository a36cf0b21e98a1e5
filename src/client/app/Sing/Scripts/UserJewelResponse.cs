/*
 * Reads the user jewel entity from the payload's "user_jewel" entry.
 */
using System.Collections;

public class UserJewelResponse : ServerResponse 
{
	public UserJewel UserJewel { get; private set; }
	
	protected override void AfterInitialize (IDictionary dictionary)
	{
		UserJewel = dictionary.ConvertToEntity<UserJewel> (ValueKey.UserJewel);
	}

	class ValueKey
	{
		public static readonly string UserJewel = "user_jewel";
	}
}
