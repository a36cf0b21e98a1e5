/*
 * Reads the raid live state and the list of units returned by an appeal reply. Each is set once
 * during initialization and is read-only afterwards.
 */
using System.Collections;
using System.Collections.Generic;

public class RaidLiveAppealResponse : ServerResponse
{
	public RaidLive RaidLive { get; private set; }
	public List<Unit> Units { get; private set; }
	
	protected override void AfterInitialize(IDictionary dictionary)
	{
		RaidLive = dictionary.ConvertToEntity<RaidLive>(ValueKey.RaidLive);
		Units = dictionary.ConvertToEntityList<Unit>(ValueKey.Units);
	}
	
	private class ValueKey
	{
		public static readonly string RaidLive = "raid_live";
		public static readonly string Units = "units";
	}
}
