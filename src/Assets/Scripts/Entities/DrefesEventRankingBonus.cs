/*
 * Holds a rank range, StartRank to EndRank, read as ints in AfterInitialize from the keys in
 * ValueKey, with no check that StartRank is at most EndRank.
 */
using System.Collections;
using GameKit;

public class DrefesEventRankingBonus : DrefesEventRankingBonusBase
{
	public int StartRank { get; set; }
	public int EndRank { get; set; }

	protected override void AfterInitialize (IDictionary dictionary)
	{
		StartRank = dictionary.Value<int>(ValueKey.StartRank);
		EndRank = dictionary.Value<int>(ValueKey.EndRank);
	}

	private class ValueKey
	{
		public static readonly string StartRank = "start_rank";
		public static readonly string EndRank = "end_rank";
	}
}
