/*
 * Replaces the map with the dictionary converted to string-to-string pairs.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class ChoicesMap : MapEntity<string, string>
{
    public override void Initialize(IDictionary dictionary)
    {
        map = dictionary.ToDictionary<string>();
    }
}
