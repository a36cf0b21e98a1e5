/*
 * Holds one user's raid live history record, loaded from a dictionary keyed by the snake_case
 * names in ValueKey. Initialize reads every field in one pass through typed Value lookups. It then
 * calls AfterInitialize, so a subclass can read extra keys once all base properties are set.
 */
using System;
using System.Collections;
namespace GameKit {
  public class UserRaidLiveHistoryBase : GameKit.IEntity {
    /// <summary>
    /// These are the wire key names; the class is protected, so subclasses can reuse them in their
    /// own hooks.
    /// </summary>
    protected class ValueKey {
      public static readonly string UserId = "user_id";
      public static readonly string RaidLiveId = "raid_live_id";
      public static readonly string FirstAppealUserId = "first_appeal_user_id";
      public static readonly string LiveId = "live_id";
      public static readonly string Level = "level";
      public static readonly string GiftRightGotAt = "gift_right_got_at";
      public static readonly string AlreadyFinished = "already_finished";
      public static readonly string DiscoveredAt = "discovered_at";
      public static readonly string EscapedAt = "escaped_at";
    }
    public UserRaidLiveHistoryBase () {
    }
    /// <summary>
    /// Every call overwrites all nine properties, so a second call replaces the earlier state
    /// instead of merging with it.
    /// </summary>
    public void Initialize(IDictionary dictionary) {
      UserId = dictionary.Value<string>(ValueKey.UserId);
      RaidLiveId = dictionary.Value<string>(ValueKey.RaidLiveId);
      FirstAppealUserId = dictionary.Value<string>(ValueKey.FirstAppealUserId);
      LiveId = dictionary.Value<int>(ValueKey.LiveId);
      Level = dictionary.Value<int>(ValueKey.Level);
      GiftRightGotAt = dictionary.Value<DateTime>(ValueKey.GiftRightGotAt);
      AlreadyFinished = dictionary.Value<Boolean>(ValueKey.AlreadyFinished);
      DiscoveredAt = dictionary.Value<DateTime>(ValueKey.DiscoveredAt);
      EscapedAt = dictionary.Value<DateTime>(ValueKey.EscapedAt);
      AfterInitialize(dictionary);
    }
    /// <summary>
    /// This hook is empty; it runs last, after every property above has been assigned.
    /// </summary>
    virtual protected void AfterInitialize(IDictionary dictionary) {
      return;
    }
    public string UserId{ get; set; }
    public string RaidLiveId{ get; set; }
    public string FirstAppealUserId{ get; set; }
    public int LiveId{ get; set; }
    public int Level{ get; set; }
    public DateTime GiftRightGotAt{ get; set; }
    public Boolean AlreadyFinished{ get; set; }
    public DateTime DiscoveredAt{ get; set; }
    public DateTime EscapedAt{ get; set; }
  }
}
