/*
 * Holds the raid live and the unit sent back for an extra game. Neither can be reassigned after
 * initialization.
 */
using System.Collections;
using System.Collections.Generic;

public class RaidLiveExtraGameResponse : ServerResponse
{
	public RaidLive RaidLive { get; private set; }
	public Unit Unit { get; private set; }
	
	protected override void AfterInitialize(IDictionary dictionary)
	{
		RaidLive = dictionary.ConvertToEntity<RaidLive>(ValueKey.RaidLive);
		Unit = dictionary.ConvertToEntity<Unit>(ValueKey.Unit);
	}
	
	private class ValueKey
	{
		public static readonly string RaidLive = "raid_live";
		public static readonly string Unit = "unit";
	}
}
