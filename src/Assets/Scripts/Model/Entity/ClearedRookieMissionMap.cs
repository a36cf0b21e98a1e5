/*
 * Parses each string key of the dictionary into an int mission key and keeps its bool; a
 * non-numeric key makes int.Parse throw.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class ClearedRookieMissionMap : MapEntity<int, bool>
{
    public override void Initialize(IDictionary dictionary)
    {
        var hash = dictionary.ToDictionary<bool>();
        if (hash != null) {
            foreach (KeyValuePair<string, bool> pair in hash)
            {
                map.Add(int.Parse(pair.Key), pair.Value);
            }
        }
    }
}
