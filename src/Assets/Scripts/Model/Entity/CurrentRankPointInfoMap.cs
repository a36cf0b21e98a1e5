/*
 * Stores string-keyed ints and exposes the "current" and "max" entries.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class CurrentRankPointInfoMap : MapEntity<string, int>
{
    public override void Initialize(IDictionary dictionary)
    {
        map = dictionary.ToDictionary<int>();
    }

    /// <summary>
    /// Both getters index the map directly, so those keys must be present.
    /// </summary>
    public int CurrentPoint { get { return map["current"]; } }

    public int MaxPoint { get { return map["max"]; } }
}
