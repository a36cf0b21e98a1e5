/*
 * Holds one user's heart standing with a single character, read from a server dictionary.
 * Initialize copies six values, one per ValueKey string, into public properties. The class keeps
 * no other state and does no checks, so each property is whatever the GameKit Value<T> conversion
 * returns for its key.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class CharacterHeart : IEntity
{
    /// <summary>
    /// Each string must match the payload's field name exactly for its property to be read.
    /// </summary>
    private class ValueKey
    {
        public static readonly string UserId = "user_id";
        public static readonly string CharacterId = "character_id";
        public static readonly string HeartsCount = "hearts_count";
        public static readonly string TotalHeartsCount = "total_hearts_count";
        public static readonly string AddedHeartsCount = "added_hearts_count";
        public static readonly string MaxNow = "max_now";
    }

    public string UserId { get; set; }
    public int CharacterId { get; set; }
    public int HeartsCount { get; set; }
    public int TotalHeartsCount { get; set; }
    public int AddedHeartsCount { get; set; }
    public bool MaxNow { get; set; }

    public void Initialize(IDictionary dictionary)
    {
        UserId = dictionary.Value<string>(ValueKey.UserId);
        CharacterId = dictionary.Value<int>(ValueKey.CharacterId);
        HeartsCount = dictionary.Value<int>(ValueKey.HeartsCount);
        TotalHeartsCount = dictionary.Value<int>(ValueKey.TotalHeartsCount);
        AddedHeartsCount = dictionary.Value<int>(ValueKey.AddedHeartsCount);
        MaxNow = dictionary.Value<bool>(ValueKey.MaxNow);
    }
}
