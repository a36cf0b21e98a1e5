/*
 * Does the same conversion as the int-to-int map, except that the values stay strings: each key is
 * parsed to an int and its value is copied unchanged.
 */
using System.Collections.Generic;
using GameKit;
using System.Collections;
namespace GameKit {
  public class IntStringMapEntity : global::MapEntity<int, string> {
    public IntStringMapEntity () {
    }
    public override void Initialize(IDictionary dictionary) {
      Dictionary<string, string> stringStringMap = dictionary.ToDictionary<string>();
      // When the conversion returns null, the loop is skipped and nothing is added.
      if( stringStringMap != null ){
        foreach( var item in stringStringMap) {
          map.Add(int.Parse(item.Key), item.Value );
        }
      }
      return;
    }
  }
}
