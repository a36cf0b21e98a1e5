/*
 * Tracks a user's cycling distance, partner character and received distance bonuses, all loaded
 * from a dictionary. Integer fields come from Value<T>, and the bonus entry is converted into a
 * ReceivedDistanceBonusMap entity. AfterInitialize runs last with the same dictionary.
 */
using System;
using System.Collections;
namespace GameKit {
  public class UserYowapedaRoadMapBase : GameKit.IEntity {
    protected class ValueKey {
      public static readonly string UserId = "user_id";
      public static readonly string CyclingDistance = "cycling_distance";
      public static readonly string PartnerCharacterId = "partner_character_id";
      public static readonly string ReceivedDistanceBonusMap = "received_distance_bonus_map";
      public static readonly string UpdatedAt = "updated_at";
      public static readonly string CreatedAt = "created_at";
    }
    public UserYowapedaRoadMapBase () {
    }
    /// <summary>
    /// Every call reassigns all six properties from the given dictionary.
    /// </summary>
    public void Initialize(IDictionary dictionary) {
      UserId = dictionary.Value<string>(ValueKey.UserId);
      CyclingDistance = dictionary.Value<int>(ValueKey.CyclingDistance);
      PartnerCharacterId = dictionary.Value<int>(ValueKey.PartnerCharacterId);
      // The bonus entry becomes its own entity object here, so AfterInitialize overrides receive
      // it already built.
      ReceivedDistanceBonusMap = dictionary.ConvertToEntity<ReceivedDistanceBonusMap>(ValueKey.ReceivedDistanceBonusMap);
      UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
      CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
      AfterInitialize(dictionary);
    }
    virtual protected void AfterInitialize(IDictionary dictionary) {
      return;
    }
    public string UserId{ get; set; }
    public int CyclingDistance{ get; set; }
    public int PartnerCharacterId{ get; set; }
    public ReceivedDistanceBonusMap ReceivedDistanceBonusMap{ get; set; }
    public DateTime UpdatedAt{ get; set; }
    public DateTime CreatedAt{ get; set; }
  }
}
