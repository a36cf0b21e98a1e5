/*
 * Turns a dictionary with string keys into a map from integer ids to Content entities, parsing
 * each key as it is added.
 */
using System;
using System.Collections;
using GameKit;

public class BonusMap : MapEntity<int, Content>
{
    public override void Initialize(IDictionary dictionary)
    {
        var map = dictionary.ConvertToEntityDictionary<Content>();

        if (map != null)
        {
            foreach (var keyvalue in map)
            {
                this.map.Add(Int32.Parse(keyvalue.Key), keyvalue.Value);
            }
        }
    }
}
