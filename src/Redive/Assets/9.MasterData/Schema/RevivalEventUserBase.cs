/*
 * Holds one row of the revival_event_users table as a typed object. Initialize copies each column
 * out of a dictionary, using the snake_case names in ValueKey as keys. Plain columns go through
 * Value<T>, the two JSON map columns through ConvertToEntity, and challenge_days through
 * List<DateTime>. Loading ends with AfterInitialize, so a derived class can add its own setup once
 * every property here has been assigned.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using GameKit;

/*
    CREATE TABLE revival_event_users (
  user_id VARCHAR(36) NOT NULL,
  revival_event_id INTEGER NOT NULL,
  achievement_status_map JSON NOT NULL,
  received_point_bonus_map JSON NOT NULL,
  challenge_count INTEGER NOT NULL,
  challenge_began_at BIGINT NOT NULL,
  challenge_days JSON NOT NULL,
  point INTEGER NOT NULL,
  active BOOLEAN NOT NULL,
  updated_at DATETIME NOT NULL,
  created_at DATETIME NOT NULL
*/

public class RevivalEventUserBase : IEntity
{
    /// <summary>
    /// Leaves every property at its default, so an instance holds no row data until Initialize has
    /// been called on it.
    /// </summary>
    public RevivalEventUserBase() {}

    public string UserId { get; set; }
    public int RevivalEventId { get; set; }
    public AchievementStatusMap AchievementStatusMap { get; set; }
    public ReceivedPointBonusMap ReceivedPointBonusMap { get; set; }
    public int ChallengeCount { get; set; }
    public DateTime ChallengeBeganAt { get; set; }
    /// <summary>
    /// Built as a list from the challenge_days column rather than read as a single value like the
    /// other columns.
    /// </summary>
    public List<DateTime> ChallengeDays { get; set; }
    public int Point { get; set; }
    public bool Active { get; set; }
    public DateTime UpdatedAt { get; set; }
    public DateTime CreatedAt { get; set; }

    /// <summary>
    /// Each property is read from the key of the same name in ValueKey. A key string that differs
    /// from the column name looks up a different entry.
    /// </summary>
    public void Initialize(IDictionary dictionary)
    {

        UserId = dictionary.Value<string>(ValueKey.UserId);
        RevivalEventId = dictionary.Value<int>(ValueKey.RevivalEventId);
        AchievementStatusMap = dictionary.ConvertToEntity<AchievementStatusMap>(ValueKey.AchievementStatusMap);
        ReceivedPointBonusMap = dictionary.ConvertToEntity<ReceivedPointBonusMap>(ValueKey.ReceivedPointBonusMap);
        ChallengeCount = dictionary.Value<int>(ValueKey.ChallengeCount);
        ChallengeBeganAt = dictionary.Value<DateTime>(ValueKey.ChallengeBeganAt);
        ChallengeDays = dictionary.List<DateTime>(ValueKey.ChallengeDays);
        Point = dictionary.Value<int>(ValueKey.Point);
        Active = dictionary.Value<bool>(ValueKey.Active);
        UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
        CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);

        // Runs after all eleven assignments above, so an override can rely on every base property
        // being set.
        AfterInitialize(dictionary);
    }

    /// <summary>
    /// Does nothing here; a derived class overrides it to read or compute extra values from the
    /// same dictionary.
    /// </summary>
    protected virtual void AfterInitialize(IDictionary dictionary)
    {
    }

    /// <summary>
    /// Column-name keys for the lookups; being protected, they are also visible to derived classes.
    /// </summary>
    protected class ValueKey
    {
        public static readonly string UserId = "user_id";
        public static readonly string RevivalEventId = "revival_event_id";
        public static readonly string AchievementStatusMap = "achievement_status_map";
        public static readonly string ReceivedPointBonusMap = "received_point_bonus_map";
        public static readonly string ChallengeCount = "challenge_count";
        public static readonly string ChallengeBeganAt = "challenge_began_at";
        public static readonly string ChallengeDays = "challenge_days";
        public static readonly string Point = "point";
        public static readonly string Active = "active";
        public static readonly string UpdatedAt = "updated_at";
        public static readonly string CreatedAt = "created_at";
    }
}
