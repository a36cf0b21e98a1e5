/*
 * Holds a revival event's schedule, read from a dictionary payload: a calendar of dates per
 * integer key, the overall begin and end times, the current time, and whether now falls inside a
 * revival period along with that period's bounds. Initialize must run before the properties are
 * read. It rebuilds Calendar on every call and fills each other property from its ValueKey entry.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class RevivalEventChallengeDaysInfo : IEntity
{
    /// <summary>
    /// Each key is a string key from the payload parsed as an integer; its value is the list of
    /// dates stored under that key.
    /// </summary>
    public Dictionary<int, List<DateTime>> Calendar { get; set; }

    public DateTime BeganAt { get; set; }

    public DateTime EndedAt { get; set; }

    public DateTime CurrentAt { get; set; }

    public bool NowWithinRevivalEventPeriod { get; set; }

    public DateTime LatestRevivalEventPeriodBeganAt { get; set; }

    public DateTime LatestRevivalEventPeriodEndedAt { get; set; }

    /// <summary>
    /// These are the key names looked up in the payload that Initialize receives.
    /// </summary>
    protected class ValueKey
    {
        public static readonly string Calendar = "calendar";
        public static readonly string BeganAt = "began_at";
        public static readonly string EndedAt = "ended_at";
        public static readonly string CurrentAt = "current_at";
        public static readonly string NowWithinRevivalEventPeriod = "now_within_revival_event_period?";
        public static readonly string LatestRevivalEventPeriodBeganAt = "latest_revival_event_period_began_at";
        public static readonly string LatestRevivalEventPeriodEndedAt = "latest_revival_event_period_ended_at";
    }

    public void Initialize(IDictionary dictionary)
    {
        // Calendar is reset first, so a payload without the calendar key yields an empty map
        // rather than null or entries left from an earlier call.
        Calendar = new Dictionary<int, List<DateTime>>();
        var calendarDictionary = dictionary.Dictionary<IList>(ValueKey.Calendar);
        if (calendarDictionary != null)
        {
            foreach (var calendarSet in calendarDictionary)
            {
                // int.Parse throws on a non-numeric key, and Add throws if two string keys parse
                // to the same integer, for example "1" and "01".
                Calendar.Add(int.Parse(calendarSet.Key), calendarSet.Value.ToList<DateTime>());
            }
        }

        BeganAt = dictionary.Value<DateTime>(ValueKey.BeganAt);
        EndedAt = dictionary.Value<DateTime>(ValueKey.EndedAt);
        CurrentAt = dictionary.Value<DateTime>(ValueKey.CurrentAt);
        NowWithinRevivalEventPeriod = dictionary.Value<bool>(ValueKey.NowWithinRevivalEventPeriod);
        LatestRevivalEventPeriodBeganAt = dictionary.Value<DateTime>(ValueKey.LatestRevivalEventPeriodBeganAt);
        LatestRevivalEventPeriodEndedAt = dictionary.Value<DateTime>(ValueKey.LatestRevivalEventPeriodEndedAt);
    }
}
