/*
 * Keeps a clock anchored to the last server time. Setting CurrentTime records the value with the
 * local time it arrived, and reading it adds the local time elapsed since then, using the device
 * clock until a server time has been set.
 */
using GameKit;
using System;
using UnityEngine;

public class TimeService : Service<TimeService>
{
    public delegate void CurrentTimeDelegate(DateTime currentTime);
    public CurrentTimeDelegate OnReceiveCurrentTime;

    public static DateTime UNIX_EPOCH = new DateTime (1970, 1, 1, 0, 0, 0, 0);  // UNIX_EPOCH
    private DateTime? currentServerTime;
    private DateTime? currentServerTimeUpdatedAt;

    public DateTime CurrentTime
    {
        get
        {
            // Example: server 12:00:00 set when the device read 11:58:00; reading at device
            // 11:58:30 gives 12:00:30.
            return currentServerTime == null
                ? DateTime.Now
                : currentServerTime.Value + (DateTime.Now - this.currentServerTimeUpdatedAt.Value);
        }
        set
        {
            currentServerTime = value;
            currentServerTimeUpdatedAt = DateTime.Now;

            // Delegateを叩く
            if (OnReceiveCurrentTime != null) {
                OnReceiveCurrentTime(this.CurrentTime);
            }
        }
    }
}
