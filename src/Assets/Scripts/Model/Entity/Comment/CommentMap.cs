/*
 * Replaces the map with the dictionary converted to string values.
 */
using GameKit;
using System.Collections;

public class CommentMap : MapEntity<string, string>
{
    public override void Initialize(IDictionary dictionary)
    {
        map = dictionary.ToDictionary<string>();
    }
}
