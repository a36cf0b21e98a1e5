/*
 * Wraps a string-to-int points dictionary converted from the input; ValueKey is empty because no
 * named keys are read.
 */
using System.Collections;
using System.Collections.Generic;
namespace GameKit {
  public class GrowthTotalPoint : GameKit.IEntity {
    private class ValueKey {
    }
    public GrowthTotalPoint () {
    }
    public Dictionary<string, int> Points{ get; private set; }
    public void Initialize(IDictionary dictionary) {
      Points = dictionary.ToDictionary<int>();
    }
  }
}
