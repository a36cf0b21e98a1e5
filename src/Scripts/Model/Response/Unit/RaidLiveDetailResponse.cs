/*
 * Decodes the detail view of a raid live: the raid live, units, gifts, a gacha campaign, a new
 * raid live, an election ticket and a private list of estimated points. The points are not exposed
 * directly; GetEstimatedPoint maps a RaidLive.UseLPType to its entry in that list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameKit;

public class RaidLiveDetailResponse : ServerResponse
{
	public RaidLive RaidLive { get; private set; }
	public List<Unit> Units { get; private set; }
	public List<Gift> Gifts { get; private set; }
	public Campaign GachaCampaign { get; private set; }
	public RaidLive NewRaidLive { get; private set; }
	public Present ElectionTicket { get; private set; }

	private List<int> estimatedPoints;	// RaidLive.UseLPType順
	
	protected override void AfterInitialize(IDictionary dictionary)
	{
		RaidLive = dictionary.ConvertToEntity<RaidLive>(ValueKey.RaidLive);
		Units = dictionary.ConvertToEntityList<Unit>(ValueKey.Units);
		Gifts = dictionary.ConvertToEntityList<Gift>(ValueKey.Gifts);
		estimatedPoints = dictionary.List<int>(ValueKey.EstimatedPoints);
		GachaCampaign = dictionary.ConvertToEntity<Campaign>(ValueKey.GachaCampaign);
		NewRaidLive = dictionary.ConvertToEntity<RaidLive>(ValueKey.NewRaidLive);
		ElectionTicket = dictionary.ConvertToEntity<Present>(ValueKey.ElectionTicket);
	}
	
	/// <summary>
	/// Enum values are treated as 1-based positions, so a type whose integer value is 2 returns
	/// estimatedPoints[1]. Valid inputs run from 1 up to the list count. A value past the end of
	/// the list returns 0 instead of throwing.
	/// </summary>
	public int GetEstimatedPoint(RaidLive.UseLPType uselpType)
	{
		var realValue = (int)uselpType;
		if (realValue-1 < estimatedPoints.Count)
		{
			return estimatedPoints[(int)uselpType-1];			
		}
		return 0;
	}
	
	private class ValueKey
	{
		public static readonly string RaidLive = "raid_live";
		public static readonly string Units = "units";
		public static readonly string Gifts = "gifts";
		public static readonly string EstimatedPoints = "estimated_points";
		public static readonly string GachaCampaign = "gacha_campaign";
        public static readonly string NewRaidLive = "new_raid_live";
		public static readonly string ElectionTicket = "election_ticket";
	}
}
