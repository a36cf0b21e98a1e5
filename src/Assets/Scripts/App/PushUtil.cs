/*
 * Keeps local notifications in memory, one per key. Registered entries stay scheduled until their
 * fire time passes. Reading ReceivedNotifications or clearing them first moves due entries to the
 * received list, so the move happens lazily on those calls.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// ローカルプッシュ通知の登録・取り消し
/// キーごとに1件の通知を予約する(同じキーで登録すると置き換わる)
/// </summary>
public static class PushUtil
{
    /// <summary>
    /// 予約中の通知
    /// </summary>
    public class Notification
    {
        public string Key;
        public string Message;
        public DateTime FireAt;
    }

    /// <summary>
    /// At most one entry per key.
    /// </summary>
    private static readonly Dictionary<string, Notification> scheduled = new Dictionary<string, Notification>();
    /// <summary>
    /// Notifications whose fire time has passed, oldest move first, until cleared.
    /// </summary>
    private static readonly List<Notification> received = new List<Notification>();

    /// <summary>
    /// 予約中の通知(発火時刻順)
    /// </summary>
    public static List<Notification> ScheduledNotifications
    {
        get
        {
            // A sorted copy is returned; changing it does not change the schedule.
            var list = new List<Notification>(scheduled.Values);
            list.Sort((a, b) => a.FireAt.CompareTo(b.FireAt));
            return list;
        }
    }

    /// <summary>
    /// 受信済み(通知センターに残っている)通知
    /// </summary>
    public static List<Notification> ReceivedNotifications
    {
        get
        {
            // Due entries move only when this is read, so the scheduled list can still hold
            // past-due items.
            MoveFiredNotifications();
            return new List<Notification>(received);
        }
    }

    public static void Register(string key, string message, DateTime fireAt)
    {
        if (string.IsNullOrEmpty(key))
        {
            return;
        }
        // Re-registering a key replaces its entry, including its fire time.
        scheduled[key] = new Notification { Key = key, Message = message, FireAt = fireAt };
    }

    public static void Cancel(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return;
        }
        // Removes only a scheduled entry; one already received stays listed.
        scheduled.Remove(key);
    }

    /// <summary>
    /// 受信済みの通知を全て消す
    /// </summary>
    public static void ClearAllReceivedNotifications()
    {
        // Due entries are moved first so that they are cleared too rather than appearing later.
        MoveFiredNotifications();
        received.Clear();
    }

    // 発火時刻を過ぎた予約を受信済みに移す
    private static void MoveFiredNotifications()
    {
        var now = DateTime.Now;
        // Keys are collected first because removing from a dictionary while enumerating it throws.
        var fired = new List<string>();
        foreach (var pair in scheduled)
        {
            // Uses local time with an inclusive check: an entry set for 12:00 moves at exactly
            // 12:00.
            if (pair.Value.FireAt <= now)
            {
                fired.Add(pair.Key);
            }
        }
        foreach (var key in fired)
        {
            received.Add(scheduled[key]);
            scheduled.Remove(key);
        }
    }
}
