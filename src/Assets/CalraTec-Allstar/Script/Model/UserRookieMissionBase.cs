/*
 * Builds a user's rookie mission record. Scalar fields come from Value<T> lookups, while the
 * cleared-mission and received-bonus entries are each converted into their own entity type through
 * ConvertToEntity before the AfterInitialize hook runs.
 */
using System;
using System.Collections;
namespace GameKit {
  public class UserRookieMissionBase : GameKit.IEntity {
    protected class ValueKey {
      public static readonly string UserId = "user_id";
      public static readonly string ClearedRookieMissionMap = "cleared_rookie_mission_map";
      public static readonly string ReceivedRookieMissionBonusMap = "received_rookie_mission_bonus_map";
      public static readonly string UpdatedAt = "updated_at";
      public static readonly string CreatedAt = "created_at";
    }
    public UserRookieMissionBase () {
    }
    /// <summary>
    /// Each call reassigns both nested map objects along with the scalar fields.
    /// </summary>
    public void Initialize(IDictionary dictionary) {
      UserId = dictionary.Value<string>(ValueKey.UserId);
      // Nested entries become separate typed objects instead of raw dictionaries, so callers work
      // with the map types directly.
      ClearedRookieMissionMap = dictionary.ConvertToEntity<ClearedRookieMissionMap>(ValueKey.ClearedRookieMissionMap);
      ReceivedRookieMissionBonusMap = dictionary.ConvertToEntity<ReceivedRookieMissionBonusMap>(ValueKey.ReceivedRookieMissionBonusMap);
      UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
      CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
      AfterInitialize(dictionary);
    }
    /// <summary>
    /// This runs after both nested entities have been converted and assigned.
    /// </summary>
    virtual protected void AfterInitialize(IDictionary dictionary) {
      return;
    }
    public string UserId{ get; set; }
    public ClearedRookieMissionMap ClearedRookieMissionMap{ get; set; }
    public ReceivedRookieMissionBonusMap ReceivedRookieMissionBonusMap{ get; set; }
    public DateTime UpdatedAt{ get; set; }
    public DateTime CreatedAt{ get; set; }
  }
}
