/*
 * Builds a map from card id to the list of special effects on that card. Each payload value is a
 * list of dictionaries, and each one is converted into a CardSpecialEffect in order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class CardIdSpecialEffectsMap : MapEntity<int, List<CardSpecialEffect>>
{
    public override void Initialize(IDictionary dictionary)
    {
        var map = dictionary.ToDictionary<IList>();

        if (map != null)
        {
            foreach (var keyvalue in map)
            {
                var list = new List<CardSpecialEffect>();

                // The typed foreach casts each element, so a non-dictionary element throws
                // InvalidCastException.
                foreach (IDictionary d in keyvalue.Value)
                {
                    list.Add(d.ConvertToEntity<CardSpecialEffect>());
                }

                this.map.Add(Int32.Parse(keyvalue.Key), list);
            }
        }
    }
}
