/*
 * Fills the inherited int-to-int map from a string-keyed dictionary by parsing every key as an
 * int.
 */
using System.Collections.Generic;
using GameKit;
using System.Collections;
namespace GameKit {
  public class IntIntMapEntity : global::MapEntity<int, int> {
    public IntIntMapEntity () {
    }
    public override void Initialize(IDictionary dictionary) {
      Dictionary<string, int> stringIntMap = dictionary.ToDictionary<int>();
      if( stringIntMap != null ){
        foreach( var item in stringIntMap) {
          // int.Parse throws on a non-numeric key, and keys such as "1" and "01" both become the
          // int key 1.
          map.Add(int.Parse(item.Key), item.Value );
        }
      }
      return;
    }
  }
}
