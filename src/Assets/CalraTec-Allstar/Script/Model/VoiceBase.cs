/*
 * Describes one voice entry, read from a dictionary: its asset code, owning character, display
 * comment, motion, ordering, unlock condition and tag ids. Initialize pulls each scalar through
 * Value<T> and the tag ids through List<int>. It then calls AfterInitialize, so subclasses can add
 * derived data after all thirteen properties are set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace GameKit {
  public class VoiceBase : GameKit.IEntity {
    protected class ValueKey {
      public static readonly string Id = "id";
      public static readonly string Name = "name";
      public static readonly string AssetCode = "asset_code";
      public static readonly string CharacterId = "character_id";
      public static readonly string Comment = "comment";
      public static readonly string Motion = "motion";
      public static readonly string Collectable = "collectable";
      public static readonly string OrderNum = "order_num";
      /// <summary>
      /// This value is read as a plain string; Initialize does not interpret it.
      /// </summary>
      public static readonly string UnlockConditionHash = "unlock_condition_hash";
      public static readonly string CreatedAt = "created_at";
      public static readonly string UpdatedAt = "updated_at";
      public static readonly string LipSync = "lip_sync";
      public static readonly string TextTagIds = "text_tag_ids";
    }
    public VoiceBase () {
    }
    public void Initialize(IDictionary dictionary) {
      Id = dictionary.Value<int>(ValueKey.Id);
      Name = dictionary.Value<string>(ValueKey.Name);
      AssetCode = dictionary.Value<string>(ValueKey.AssetCode);
      CharacterId = dictionary.Value<int>(ValueKey.CharacterId);
      Comment = dictionary.Value<string>(ValueKey.Comment);
      Motion = dictionary.Value<string>(ValueKey.Motion);
      // Collectable and LipSync are both Boolean flags, each read from its own key.
      Collectable = dictionary.Value<Boolean>(ValueKey.Collectable);
      OrderNum = dictionary.Value<int>(ValueKey.OrderNum);
      UnlockConditionHash = dictionary.Value<string>(ValueKey.UnlockConditionHash);
      CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
      UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
      LipSync = dictionary.Value<Boolean>(ValueKey.LipSync);
      // This is the only list-valued field, so it goes through List<int> instead of Value<T>, and
      // element conversion is left to that helper.
      TextTagIds = dictionary.List<int>(ValueKey.TextTagIds);
      AfterInitialize(dictionary);
    }
    /// <summary>
    /// This hook is empty by default and runs last, after TextTagIds has been assigned.
    /// </summary>
    virtual protected void AfterInitialize(IDictionary dictionary) {
      return;
    }
    public int Id{ get; set; }
    public string Name{ get; set; }
    public string AssetCode{ get; set; }
    public int CharacterId{ get; set; }
    public string Comment{ get; set; }
    public string Motion{ get; set; }
    public Boolean Collectable{ get; set; }
    public int OrderNum{ get; set; }
    public string UnlockConditionHash{ get; set; }
    public DateTime CreatedAt{ get; set; }
    public DateTime UpdatedAt{ get; set; }
    public Boolean LipSync{ get; set; }
    /// <summary>
    /// Holds the list returned by List&lt;int&gt;, and every Initialize call replaces it.
    /// </summary>
    public List<int> TextTagIds{ get; set; }
  }
}
