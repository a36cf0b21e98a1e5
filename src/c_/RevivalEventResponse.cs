using System.Collections;
using GameKit;

/// <summary>
/// Maps the revival event payload: event and user state, the next point bonus, receivable bonus
/// counts and raid live presence. It also holds an attention message, a period text and a quest
/// button flag, all read once in AfterInitialize.
/// </summary>
public class RevivalEventResponse : ServerResponse
{
	#region property
	public RevivalEvent RevivalEvent { get; private set; }
	public RevivalEventUser RevivalEventUser { get; private set; }
	/// <summary>
	/// A single bonus entity rather than a list, converted from next_bonus.
	/// </summary>
	public RevivalEventPointBonus NextBonus { get; private set; }
	public int ReceivablePointBonusCount { get; private set; }
	public int ReceivableRankingBonusCount { get; private set; }
	public bool RaidLiveExist { get; private set; }
	public string AttentionMessage { get; private set; }
	/// <summary>
	/// RevivalEventPeriodText and QuestButtonEnable have public setters, so code outside the class
	/// can overwrite the parsed values after initialization.
	/// </summary>
	public string RevivalEventPeriodText { get; set; }
	public bool QuestButtonEnable { get; set; }
	#endregion

    #region initialize

	#region key
	class ValueKey
	{
		public static readonly string RevivalEvent = "revival_event";
		public static readonly string RevivalEventUser = "revival_event_user";
		public static readonly string NextBonus = "next_bonus";
		public static readonly string ReceivablePointBonusCount = "receivable_point_bonus_count";
		public static readonly string ReceivableRankingBonusCount = "receivable_ranking_bonus_count";
		public static readonly string RaidLiveExist = "raid_live_exist";
		public static readonly string AttentionMessage = "attention_message";
		public static readonly string RevivalEventPeriodText = "revival_event_period_text";
		public static readonly string QuestButtonEnable = "quest_button_enable";
	}
	#endregion

    protected override void AfterInitialize(IDictionary dictionary)
    {
        this.RevivalEvent = dictionary.ConvertToEntity<RevivalEvent>(ValueKey.RevivalEvent);
        this.RevivalEventUser = dictionary.ConvertToEntity<RevivalEventUser>(ValueKey.RevivalEventUser);
        this.NextBonus = dictionary.ConvertToEntity<RevivalEventPointBonus>(ValueKey.NextBonus);
		this.ReceivablePointBonusCount = dictionary.Value<int>(ValueKey.ReceivablePointBonusCount);
		this.ReceivableRankingBonusCount = dictionary.Value<int>(ValueKey.ReceivableRankingBonusCount);
        // Flags and texts are scalar Value reads, and the counts are ints read the same way as in
        // the point bonus responses.
        this.RaidLiveExist = dictionary.Value<bool>(ValueKey.RaidLiveExist);
		this.AttentionMessage = dictionary.Value<string>(ValueKey.AttentionMessage);
		this.RevivalEventPeriodText = dictionary.Value<string>(ValueKey.RevivalEventPeriodText);
		this.QuestButtonEnable = dictionary.Value<bool>(ValueKey.QuestButtonEnable);
    }

	#endregion
}
