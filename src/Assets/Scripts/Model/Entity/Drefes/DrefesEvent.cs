/*
 * Adds six period and ranking flags to a Drefes event, each read as a bool in AfterInitialize.
 */
using System.Collections;
using GameKit;

public partial class DrefesEvent : DrefesEventBase
{
    /// <summary>
    /// Every key ends in a question mark, which is part of the field name and must be kept to match
    /// the payload.
    /// </summary>
    protected class ValueKey
    {
        public static readonly string InApplicationPeriod = "application_period?";
        public static readonly string InBattlePeriod = "battle_period?";
        public static readonly string InEventPeriod = "event_period?";
        public static readonly string RankingRestricted = "ranking_restricted?";
        public static readonly string RankingBonusEnabled = "ranking_bonus_enabled?";
        public static readonly string RankingBonusRankRangeEnabled = "ranking_bonus_rank_range_enabled?";
    }

    /// <summary>
    /// Setters are private, so these flags change only when AfterInitialize reads them.
    /// </summary>
    public bool InApplicationPeriod { get; private set; }
    public bool InBattlePeriod { get; private set; }
    public bool InEventPeriod { get; private set; }
    public bool RankingRestricted { get; private set; }
    public bool RankingBonusEnabled { get; private set; }
    public bool RankingBonusRankRangeEnabled { get; private set; }

    /// <summary>
    /// Each flag is read on its own; nothing here checks that the three period flags agree with one
    /// another.
    /// </summary>
    protected override void AfterInitialize(IDictionary dictionary)
    {
        InApplicationPeriod = dictionary.Value<bool>(ValueKey.InApplicationPeriod);
        InBattlePeriod = dictionary.Value<bool>(ValueKey.InBattlePeriod);
        InEventPeriod = dictionary.Value<bool>(ValueKey.InEventPeriod);
        RankingRestricted = dictionary.Value<bool>(ValueKey.RankingRestricted);
        RankingBonusEnabled = dictionary.Value<bool>(ValueKey.RankingBonusEnabled);
        RankingBonusRankRangeEnabled = dictionary.Value<bool>(ValueKey.RankingBonusRankRangeEnabled);
    }
}
