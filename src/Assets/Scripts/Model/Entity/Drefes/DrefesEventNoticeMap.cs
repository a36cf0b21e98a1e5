/*
 * Replaces the map with the dictionary converted to string-to-int pairs.
 */
using GameKit;
using System.Collections;

public class DrefesEventNoticeMap : MapEntity<string, int>
{
    public override void Initialize(IDictionary dictionary)
    {
        map = dictionary.ToDictionary<int>();
    }
}
