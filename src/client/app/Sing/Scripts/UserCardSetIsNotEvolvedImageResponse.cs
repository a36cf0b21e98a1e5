/*
 * Reads the user card entity from the payload's "user_card" entry.
 */
using System.Collections;

public class UserCardSetIsNotEvolvedImageResponse : ServerResponse
{
	public UserCard UserCard { get; private set; }
	
	protected override void AfterInitialize (IDictionary dictionary)
	{
		UserCard = dictionary.ConvertToEntity<UserCard> (ValueKey.UserCard);
	}
	
	class ValueKey
	{
		public static readonly string UserCard = "user_card";
	}
}
