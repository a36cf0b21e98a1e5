/*
 * Converts a string-keyed dictionary of bools into the inherited int-keyed map by parsing each key
 * with int.Parse.
 */
using UnityEngine;
using GameKit;
using System.Collections;
using System.Collections.Generic;
namespace GameKit {
  public class IntBoolMapEntity : global::MapEntity<int, bool> {
    public IntBoolMapEntity () {
    }
    public override void Initialize(IDictionary dictionary) {
      Dictionary<string, bool> stringStringMap = dictionary.ToDictionary<bool>();
      if( stringStringMap != null ){
        foreach( var item in stringStringMap) {
          // A key such as "abc" makes int.Parse throw.
          map.Add(int.Parse(item.Key), item.Value );
        }
      }
      return;
    }
  }
}
