/*
 * Replaces the map with the dictionary converted to string-to-int pairs.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class CostumeIdsMap : MapEntity<string, int>
{
    public override void Initialize(IDictionary dictionary)
    {
        map = dictionary.ToDictionary<int>();
    }
}
