/*
 * Records one Drefes battle: when it happened, the matching score difference, the rival's leader
 * card, name and level, the win count and the Offense flag. Initialize copies these from the
 * dictionary and then calls a virtual AfterInitialize hook, which does nothing in this class.
 */
using System.Collections;
using System;
using GameKit;

public class DrefesEventBattleHistory : IEntity
{
    protected class ValueKey
    {
        public static readonly string BattledAt = "battled_at";
        public static readonly string MatchingScoreDiff = "matching_score_diff";
        public static readonly string RivalLeaderCard = "rival_leader_card";
        public static readonly string RivalUserName = "rival_user_name";
        public static readonly string RivalUserLevel = "rival_user_level";
        public static readonly string WinCount = "win_count";
        public static readonly string Offense = "offense";
    }

    public DateTime BattledAt { get; set; }
    public int MatchingScoreDiff { get; set; }
    public UserCard RivalLeaderCard { get; set; }
    public string RivalUserName { get; set; }
    public int RivalUserLevel { get; set; }
    public int WinCount { get; set; }
    public bool Offense { get; set; }

    public void Initialize(IDictionary dictionary)
    {
        // The DateTime conversion, including any time zone handling, is left to Value<T>.
        BattledAt = dictionary.Value<DateTime>(ValueKey.BattledAt);
        MatchingScoreDiff = dictionary.Value<int>(ValueKey.MatchingScoreDiff);
        RivalLeaderCard = dictionary.ConvertToEntity<UserCard>(ValueKey.RivalLeaderCard);
        RivalUserName = dictionary.Value<string>(ValueKey.RivalUserName);
        RivalUserLevel = dictionary.Value<int>(ValueKey.RivalUserLevel);
        WinCount = dictionary.Value<int>(ValueKey.WinCount);
        Offense = dictionary.Value<bool>(ValueKey.Offense);

        // Called after every field is set, so an override can rely on all of them.
        AfterInitialize(dictionary);
    }

    protected virtual void AfterInitialize(IDictionary dictionary)
    {
    }
}
