/*
 * Holds string-keyed int counts, replacing the map on each Initialize.
 */
using GameKit;
using System.Collections;

public class CountMap : MapEntity<string, int>
{
    public override void Initialize(IDictionary dictionary)
    {
        map = dictionary.ToDictionary<int>();
    }
}
