/*
 * Extends UserNoticeBase with a DrefesEventNoticeMap entity, converted from the
 * drefes_event_notice_map entry in AfterInitialize.
 */
using UnityEngine;
using System.Collections;

using GameKit;

public class UserNotice : UserNoticeBase
{
    public DrefesEventNoticeMap DrefesEventNoticeMap { get; set; }
	
    protected class ValueKey
    {
        public static readonly string DrefesEventNoticeMap = "drefes_event_notice_map";
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        DrefesEventNoticeMap = dictionary.ConvertToEntity<DrefesEventNoticeMap>(ValueKey.DrefesEventNoticeMap);
    }
}
