/*
 * Reads a single user card, stored in the reply under the generic field name "key", and exposes it
 * as read-only.
 */
using System.Collections;
using System.Collections.Generic;

public class QuestSelectResponse : ServerResponse
{	
	public UserCard UserCard{ get; private set; }
	
    protected override void AfterInitialize(IDictionary dictionary)
    {
		UserCard = dictionary.ConvertToEntity<UserCard>(ValueKey.Key);
    }
    
    private class ValueKey
    {
        public static readonly string Key = "key";
    }
}
