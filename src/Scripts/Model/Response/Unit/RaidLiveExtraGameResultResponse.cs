/*
 * Reads the outcome of a raid live extra game: the updated raid live, plus the event points and
 * the bonus event points earned, both read as plain integers.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class RaidLiveExtraGameResultResponse : ServerResponse
{
	public RaidLive RaidLive { get; private set; }
	public int EventPoint { get; private set; }
	/// <summary>
	/// This is kept separate from EventPoint, and nothing here adds the two together.
	/// </summary>
	public int BonusEventPoint { get; private set; }
	
	protected override void AfterInitialize(IDictionary dictionary)
	{
		RaidLive = dictionary.ConvertToEntity<RaidLive>(ValueKey.RaidLive);
		EventPoint = dictionary.Value<int>(ValueKey.EventPoint);
		BonusEventPoint = dictionary.Value<int>(ValueKey.BonusEventPoint);
	}
	
	private class ValueKey
	{
		public static readonly string RaidLive = "raid_live";
		public static readonly string EventPoint = "event_point";
		public static readonly string BonusEventPoint = "bonus_event_point";
	}
}
