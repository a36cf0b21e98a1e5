/*
 * Extends UserManagementActivityBase with TotalCompletedCount, read as an int from
 * total_completed_count in AfterInitialize.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Collections;

using GameKit;

public class UserManagementActivity : UserManagementActivityBase
{
    public int TotalCompletedCount { get; private set; }
	
    /// <summary>
    /// Declared protected, so subclasses can reuse this key.
    /// </summary>
    protected class ValueKey
    {
        public static readonly string TotalCompletedCount = "total_completed_count";
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        TotalCompletedCount = dictionary.Value<int>(ValueKey.TotalCompletedCount);
    }
}
