/*
 * Builds the inherited int-to-float map from string keys by parsing each one. Initialize is
 * sealed, so subclasses cannot replace this conversion.
 */
using System.Collections.Generic;
using System.Collections;
using GameKit;
using UnityEngine;
namespace GameKit {
  public class IntFloatMapEntity : global::MapEntity<int, float> {
    public IntFloatMapEntity () {
    }
    public sealed override void Initialize(IDictionary dictionary) {
      var stringFloatMap = dictionary.ToDictionary<float>();
      if( stringFloatMap != null ){
        foreach( var item in stringFloatMap) {
          map.Add(int.Parse(item.Key), item.Value );
        }
      }
      return;
    }
  }
}
