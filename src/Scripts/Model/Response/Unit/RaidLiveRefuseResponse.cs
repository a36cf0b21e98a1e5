/*
 * Carries only the updated raid live from a refuse reply, read from the raid_live key and fixed
 * after initialization.
 */
using System.Collections;
using System.Collections.Generic;

public class RaidLiveRefuseResponse : ServerResponse
{
	public RaidLive RaidLive { get; private set; }
	
	protected override void AfterInitialize(IDictionary dictionary)
	{
		RaidLive = dictionary.ConvertToEntity<RaidLive>(ValueKey.RaidLive);
	}
	
	private class ValueKey
	{
		public static readonly string RaidLive = "raid_live";
	}
}
