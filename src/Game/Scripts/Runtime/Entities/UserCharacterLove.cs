/*
 * Extends the character love entity with a rank-up flag, a bonus name and a
 * CurrentRankPointInfoMap. The map is converted into its own nested entity from the same
 * dictionary. All three are read in AfterInitialize, once the base class has read its fields.
 */
using System.Collections;
using GameKit;

public class UserCharacterLove : UserCharacterLoveBase
{
	private class ValueKey
	{
		public static readonly string RankUpNow = "rank_up_now";

		public static readonly string CurrentRankPointInfoMap = "current_rank_point_info_map";

		public static readonly string BonusName = "bonus_name";
	}

	public bool RankUpNow { get; set; }

	public CurrentRankPointInfoMap CurrentRankPointInfoMap { get; set; }

	public string BonusName { get; set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		RankUpNow = dictionary.Value<bool>(ValueKey.RankUpNow);
		CurrentRankPointInfoMap = dictionary.ConvertToEntity<CurrentRankPointInfoMap>(ValueKey.CurrentRankPointInfoMap);
		BonusName = dictionary.Value<string>(ValueKey.BonusName);
	}
}
