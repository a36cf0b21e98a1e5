/*
 * Parses the reply to an account inheritance by converting the dictionary entry under "key" into a
 * UserCard that only this class sets.
 */
using GameKit;
using System.Collections;
using System.Collections.Generic;

public class AccountInheritResponse : ServerResponse {
    public UserCard UserCard{ get; private set;}
	private class ValueKey {
		public static readonly string Key= "key";
	}
	public AccountInheritResponse() : base() {

	}

	protected override void AfterInitialize(IDictionary dictionary){
		this.UserCard= dictionary.ConvertToEntity<UserCard>(ValueKey.Key);
	}
}
