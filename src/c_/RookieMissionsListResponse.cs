/*
 * Maps the rookie mission list and the user's rookie mission record, each converted once in
 * AfterInitialize and held behind private setters.
 */
using System.Collections;
using System.Collections.Generic;

public class RookieMissionsListResponse : ServerResponse
{
	#region property

	public List<RookieMission> RookieMissions { get; private set; }
	public UserRookieMission UserRookieMission { get; private set; }

	#endregion

	#region initialize

	#region key

	class ValueKey
	{
		public static readonly string RookieMissions = "rookie_missions";
		public static readonly string UserRookieMission = "user_rookie_mission";

	}

	#endregion

	protected override void AfterInitialize(IDictionary dictionary)
	{
		// Unlike RookieMissionsReceiveBonusResponse, this reads a list of missions rather than a
		// single one.
		this.RookieMissions = dictionary.ConvertToEntityList<RookieMission>(ValueKey.RookieMissions);
		this.UserRookieMission = dictionary.ConvertToEntity<UserRookieMission>(ValueKey.UserRookieMission);
	}

	#endregion
}
