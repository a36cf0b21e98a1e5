/*
 * Reads the single user entry under the target_user key into TargetUser and derives nothing else.
 */
using System.Collections;
using System.Collections.Generic;

public class CheckUserResponse : ServerResponse {
	#region Property

	public User TargetUser { get; private set; }

	#endregion

	protected override void AfterInitialize (IDictionary dictionary)
	{
		this.TargetUser = dictionary.ConvertToEntity<User>(ValueKey.TargetUser);
	}
	#region ValueKey

	class ValueKey{
		public static readonly string TargetUser						= "target_user";
	}

	#endregion
}
