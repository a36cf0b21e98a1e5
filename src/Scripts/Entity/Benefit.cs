/*
 * Campaign entity that, in its AfterInitialize hook, also reads a content type and a contents
 * count from the server dictionary.
 */
using System;
using System.Collections.Generic;
using GameKit;


[Serializable]
public class Benefit : Campaign
{
    #region ValueKey
    private class ValueKey
    {
        public static readonly string ContentTypeId = "content_type_id";
        public static readonly string ContentsCount = "contents_count";
    }
    #endregion

    public Content.Type ContentType { get; private set; }

    public int ContentsCount { get; private set; }

    protected override void AfterInitialize(System.Collections.IDictionary dictionary)
    {
        // The stored int is cast to Content.Type; C# allows this cast even for ids with no
        // matching enum member.
        ContentType = (Content.Type)dictionary.Value<int>(ValueKey.ContentTypeId);
        ContentsCount = dictionary.Value<int>(ValueKey.ContentsCount);
    }
}
