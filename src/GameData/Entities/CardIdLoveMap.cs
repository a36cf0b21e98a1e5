/*
 * Builds a map from card id to an integer value, parsing each string key of the payload with
 * Int32.Parse as entries are copied.
 */
using System;
using System.Collections;
using GameKit;

public class CardIdLoveMap : MapEntity<int, int>
{
    public override void Initialize(IDictionary dictionary)
    {
        var map = dictionary.ToDictionary<int>();

        if (map != null)
        {
            foreach (var keyvalue in map)
            {
                this.map.Add(Int32.Parse(keyvalue.Key), keyvalue.Value);
            }
        }
    }
}
