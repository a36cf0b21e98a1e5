/*
 * Adds item-specific lookups on top of the base item: fixed ids grouped into AP and LP recovery
 * lists, display helpers for sprite and suffix, and checks on expiry and recovery type.
 * IsMatchedRecoverType compares the item's Id against the list picked by the requested
 * RecoverType.
 */
using System;
using System.Collections.Generic;
namespace GameKit {
  public class Item : global::ItemBase {
    public static class ItemIds {
      public static readonly int ApMax = 1;
      public static readonly int LpSmall = 2;
      public static readonly int LpMax = 3;
      public static readonly int StoryKey = 4;
      public static readonly int SchoolCoin = 5;
      public static readonly int UnexpiredApMax = 6;
      public static readonly int UnexpiredLpSmall = 7;
      public static readonly int UnexpiredLpMax = 8;
      public static readonly int URGachaTicket = 9;
      public static readonly int LiveRush = 10;
      public static readonly int SelectableURGachaTicket = 18;
      public static readonly int ManagementFeverAndDropUp = 19;
    }
    public static readonly List<int> ApRecoverItemIds = new List<int>() {
        GameKit.Item.ItemIds.ApMax,
        GameKit.Item.ItemIds.UnexpiredApMax,
    };
    /// <summary>
    /// This list holds all four LP ids, covering both expiring and unexpired, small and max.
    /// </summary>
    public static readonly List<int> LpRecoverItemIds = new List<int>() {
        GameKit.Item.ItemIds.LpSmall,
        GameKit.Item.ItemIds.LpMax,
        GameKit.Item.ItemIds.UnexpiredLpSmall,
        GameKit.Item.ItemIds.UnexpiredLpMax,
    };
    public static readonly List<int> LpRecoverSmallItemIds = new List<int>() {
        GameKit.Item.ItemIds.LpSmall,
        GameKit.Item.ItemIds.UnexpiredLpSmall,
    };
    public enum ItemType {
      SpecifiedGachaSingle = 1,
    }
    public enum RecoverType {
      Ap,
      Lp,
    }
    public Item () {
    }
    public GameKit.Item.ItemType Type {
      get {
        return (GameKit.Item.ItemType) TypeId;
      }
    }
    public string SpriteName {
      get {
        // Every item of type 1 shares one sprite; other items use their Id, so Id 5 gives
        // "img_item_5".
        if (Type == GameKit.Item.ItemType.SpecifiedGachaSingle) {
          return "img_item_11";
        }
        return String.Format("img_item_{0}", Id);
      }
    }
    /// <summary>
    /// Because this is declared with new, the fallback applies only when the property is accessed
    /// through an Item reference; through an ItemBase reference the base value is returned.
    /// </summary>
    public new string Suffix {
      get {
        if (String.IsNullOrEmpty(base.Suffix)) {
          return AppLocalization.Dictionary.ItemCountSuffix;
        }
        return base.Suffix;
      }
    }
    public bool HasExpirationDate() {
      // An unset EndedAt keeps DateTime's default value, which this method treats as having no
      // expiry.
      return EndedAt != default(DateTime);
    }
    public bool IsMatchedRecoverType(RecoverType recoverType) {
      bool result = false;
      switch (recoverType) {
      case RecoverType.Ap:
        result = ApRecoverItemIds.Contains(Id);
        break;
      case RecoverType.Lp:
        result = LpRecoverItemIds.Contains(Id);
        break;
      // Any other RecoverType value leaves result false.
      default:
        break;
      }
      return result;
    }
  }
}
