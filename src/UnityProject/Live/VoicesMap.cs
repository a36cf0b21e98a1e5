/*
 * Replaces the inherited map with the dictionary's contents, read as string-to-string pairs.
 */
using System.Linq;
using System.Collections.Generic;
using System.Collections;

using GameKit;

public class VoicesMap : MapEntity<string, string>
{
    public override void Initialize(IDictionary dictionary)
    {
        map = dictionary.ToDictionary<string>();
    }
}
