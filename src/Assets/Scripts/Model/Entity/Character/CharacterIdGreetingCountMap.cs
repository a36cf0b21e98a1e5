/*
 * Turns a string-keyed dictionary into a map from a parsed int character id to an int count.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class CharacterIdGreetingCountMap : MapEntity<int, int>
{
    public override void Initialize(IDictionary dictionary)
    {
        var hash = dictionary.ToDictionary<int>();
        if (hash != null) {
            foreach (KeyValuePair<string, int> pair in hash)
            {
                // int.Parse throws on any key that is not an integer, such as "x1".
                map.Add(int.Parse(pair.Key), pair.Value);
            }
        }
    }
}
