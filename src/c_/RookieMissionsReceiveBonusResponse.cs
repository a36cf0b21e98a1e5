/*
 * Maps the result of receiving a rookie mission bonus: the single mission and the user's updated
 * rookie mission record.
 */
using System.Collections;
using System.Collections.Generic;

public class RookieMissionsReceiveBonusResponse : ServerResponse
{
	#region property

	public RookieMission RookieMission { get; private set; }
	public UserRookieMission UserRookieMission { get; private set; }

	#endregion

	#region initialize

	#region key

	class ValueKey
	{
		public static readonly string RookieMission = "rookie_mission";
		public static readonly string UserRookieMission = "user_rookie_mission";
	}

	#endregion

	protected override void AfterInitialize(IDictionary dictionary)
	{
		// Reads the same user_rookie_mission key as RookieMissionsListResponse, so both yield the
		// same record type.
		this.RookieMission = dictionary.ConvertToEntity<RookieMission>(ValueKey.RookieMission);
		this.UserRookieMission = dictionary.ConvertToEntity<UserRookieMission>(ValueKey.UserRookieMission);
	}
	#endregion
}
