/*
 * Extends UserRoadBase with NodeStateMap, built in AfterInitialize from a string-keyed map of ints
 * read with the inherited NodeStateMap key.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Collections;

using GameKit;

public class UserRoad : UserRoadBase
{
    public Dictionary<int, RoadNodeState> NodeStateMap { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        var raws = dictionary.Dictionary<int>(ValueKey.NodeStateMap);

        if (raws != null) {
            NodeStateMap = new Dictionary<int, RoadNodeState>();

            // Keys go through int.Parse and values are cast to RoadNodeState unchecked. If the raw
            // map is null, NodeStateMap is not assigned.
            foreach (var vict in raws) {
                var key = int.Parse(vict.Key);
                var value = (RoadNodeState)vict.Value;

                NodeStateMap.Add(key, value);
            }
        }
    }
}
