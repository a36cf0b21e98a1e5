/*
 * Holds one row of the roads table: an id, three root ids, three goal ids and two timestamps.
 * Initialize reads each of them from a dictionary by the keys in ValueKey, then hands the same
 * dictionary to AfterInitialize for any setup a derived class adds.
 */
using System;
using System.Collections;
using GameKit;

/*
    CREATE TABLE roads(
        id INTEGER PRIMARY KEY,
        root_dance_id INTEGER NOT NULL,
        root_vocal_id INTEGER NOT NULL,
        root_perf_id INTEGER NOT NULL,
        goal_dance_id INTEGER NOT NULL,
        goal_vocal_id INTEGER NOT NULL,
        goal_perf_id INTEGER NOT NULL,
        created_at DATETIME NOT NULL
        updated_at DATETIME NOT NULL
    )
*/

public class RoadBase : IEntity
{
    /// <summary>
    /// Properties stay at their defaults until Initialize fills them from a row dictionary.
    /// </summary>
    public RoadBase() {}

    public int Id { get; set; }
    public int RootDanceId { get; set; }
    public int RootVocalId { get; set; }
    public int RootPerfId { get; set; }
    public int GoalDanceId { get; set; }
    public int GoalVocalId { get; set; }
    public int GoalPerfId { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime UpdatedAt { get; set; }

    /// <summary>
    /// All seven id columns are read with Value&lt;int&gt; and the timestamps with
    /// Value&lt;DateTime&gt;; each uses the ValueKey entry named like the property.
    /// </summary>
    public void Initialize(IDictionary dictionary)
    {

        Id = dictionary.Value<int>(ValueKey.Id);
        RootDanceId = dictionary.Value<int>(ValueKey.RootDanceId);
        RootVocalId = dictionary.Value<int>(ValueKey.RootVocalId);
        RootPerfId = dictionary.Value<int>(ValueKey.RootPerfId);
        GoalDanceId = dictionary.Value<int>(ValueKey.GoalDanceId);
        GoalVocalId = dictionary.Value<int>(ValueKey.GoalVocalId);
        GoalPerfId = dictionary.Value<int>(ValueKey.GoalPerfId);
        CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
        UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);

        // Called only after all nine properties are assigned, so an override sees a fully loaded
        // row.
        AfterInitialize(dictionary);
    }

    /// <summary>
    /// Empty extension point for derived classes; the base type needs no extra work after loading.
    /// </summary>
    protected virtual void AfterInitialize(IDictionary dictionary)
    {
    }

    /// <summary>
    /// Key strings must match the column names of the roads table for each lookup to find its
    /// value.
    /// </summary>
    protected class ValueKey
    {
        public static readonly string Id = "id";
        public static readonly string NodeList = "node_list";
        public static readonly string RootDanceId = "root_dance_id";
        public static readonly string RootVocalId = "root_vocal_id";
        public static readonly string RootPerfId = "root_perf_id";
        public static readonly string GoalDanceId = "goal_dance_id";
        public static readonly string GoalVocalId = "goal_vocal_id";
        public static readonly string GoalPerfId = "goal_perf_id";
        public static readonly string CreatedAt = "created_at";
        public static readonly string UpdatedAt = "updated_at";
    }
}
