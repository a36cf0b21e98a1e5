/*
 * Same conversion as CommentMap: the dictionary becomes a string-to-string map.
 */
using GameKit;
using System.Collections;

public class CommentsMap : MapEntity<string, string>
{
    public override void Initialize(IDictionary dictionary)
    {
        map = dictionary.ToDictionary<string>();
    }
}
