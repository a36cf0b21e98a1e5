/*
 * Builds a two-level map in which each outer string key maps to an inner string-to-int dictionary
 * converted from that entry.
 */
using System.Linq;
using UnityEngine;
using GameKit;
using System.Collections;
using System.Collections.Generic;
namespace GameKit {
  public class GiftTypeIdGiftIdRatioMap : global::MapEntity<string, Dictionary<string, int>> {
    public GiftTypeIdGiftIdRatioMap () {
    }
    public override void Initialize(IDictionary dictionary) {
      Dictionary<string, IDictionary> typeMap = dictionary.ToDictionary<IDictionary>();
      if( typeMap != null ){
        foreach( var type in typeMap) {
          // For example, {"1": {"5": 30}} yields key "1" mapping to {"5": 30}; keys stay strings
          // here, unlike in the int-keyed maps.
          map.Add( type.Key, type.Value.ToDictionary<int>());
        }
      }
      return;
    }
  }
}
