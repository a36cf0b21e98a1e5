/*
 * Extends UserRookieMissionBase with NoticeCount, read as an int from notice_count in
 * AfterInitialize.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Collections;

using GameKit;

public class UserRookieMission : UserRookieMissionBase
{
    public int NoticeCount { get; set; }

    protected class ValueKey
    {
        public static readonly string NoticeCount = "notice_count";
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        NoticeCount = dictionary.Value<int>(ValueKey.NoticeCount);
    }
}
