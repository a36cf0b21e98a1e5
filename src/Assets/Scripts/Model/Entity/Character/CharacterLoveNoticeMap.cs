/*
 * Replaces the map wholesale with the string-to-int conversion of the dictionary.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class CharacterLoveNoticeMap : MapEntity<string, int>
{
    public override void Initialize(IDictionary dictionary)
    {
        map = dictionary.ToDictionary<int>();
    }
}
