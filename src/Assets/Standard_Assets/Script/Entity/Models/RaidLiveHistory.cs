/*
 * Extends UserRaidLiveHistoryBase with a Finished flag that the AfterInitialize override reads
 * from the "finished" key; the flag has a public setter.
 */
using System.Collections.Generic;
using GameKit;

public class RaidLiveHistory : UserRaidLiveHistoryBase
{
	#region ValueKey

	class ValueKey
	{
		public static readonly string Finished = "finished";
	}

	#endregion

	#region Public Calss methods

	protected override void AfterInitialize(System.Collections.IDictionary dictionary)
	{
		Finished = dictionary.Value<bool>(ValueKey.Finished);
	}

	#endregion

	#region Properties

	public bool Finished
	{
		get;
		set;
	}
	#endregion
}
