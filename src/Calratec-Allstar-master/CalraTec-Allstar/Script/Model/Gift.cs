/*
 * Adds a typed view of the gift's TypeId and a Content entity converted in the AfterInitialize
 * hook.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace GameKit {
  public class Gift : global::GiftBase {
    public enum GiftType {
      Normal = 1,
      Gold = 2,
      Extra = 3,
    }
    public Gift () {
    }
    public GameKit.Gift.GiftType Type {
      get {
        return (GameKit.Gift.GiftType) TypeId;
      }
    }
    public global::Content Content{ get; set; }
    protected override void AfterInitialize(IDictionary dictionary) {
      // Unlike the keyed conversions elsewhere, this call passes no key.
      Content = dictionary.ConvertToEntity<global::Content>();
      return;
    }
  }
}
