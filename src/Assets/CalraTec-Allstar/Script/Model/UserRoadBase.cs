/*
 * Loads a user's road record for one card and road from a dictionary. It reads the ids, the last
 * released node id, the timestamps and a message string by their ValueKey names, then hands the
 * same dictionary to AfterInitialize for subclass-specific fields.
 */
using System;
using System.Collections;
namespace GameKit {
  public class UserRoadBase : GameKit.IEntity {
    protected class ValueKey {
      public static readonly string UserId = "user_id";
      public static readonly string CardId = "card_id";
      public static readonly string RoadId = "road_id";
      public static readonly string LastReleasedNodeId = "last_released_node_id";
      public static readonly string NodeStateMap = "node_state_map";
      public static readonly string UpdatedAt = "updated_at";
      public static readonly string CreatedAt = "created_at";
      public static readonly string AlreadyUnlockedMessage = "already_unlocked_message";
    }
    public UserRoadBase () {
    }
    /// <summary>
    /// No field assignment depends on another; only the AfterInitialize call must stay last, so
    /// that subclasses see populated properties.
    /// </summary>
    public void Initialize(IDictionary dictionary) {
      UserId = dictionary.Value<string>(ValueKey.UserId);
      CardId = dictionary.Value<int>(ValueKey.CardId);
      RoadId = dictionary.Value<int>(ValueKey.RoadId);
      LastReleasedNodeId = dictionary.Value<int>(ValueKey.LastReleasedNodeId);
      UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
      CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
      AlreadyUnlockedMessage = dictionary.Value<string>(ValueKey.AlreadyUnlockedMessage);
      AfterInitialize(dictionary);
    }
    /// <summary>
    /// By default this does nothing; subclasses override it to read further keys from the same
    /// dictionary.
    /// </summary>
    virtual protected void AfterInitialize(IDictionary dictionary) {
      return;
    }
    public string UserId{ get; set; }
    public int CardId{ get; set; }
    public int RoadId{ get; set; }
    public int LastReleasedNodeId{ get; set; }
    public DateTime UpdatedAt{ get; set; }
    public DateTime CreatedAt{ get; set; }
    public string AlreadyUnlockedMessage{ get; set; }
  }
}
