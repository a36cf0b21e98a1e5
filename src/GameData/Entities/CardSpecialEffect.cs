/*
 * Holds a special effect's user and global description text and its end time, which is kept as the
 * raw payload string rather than parsed into a date.
 */
using System.Collections.Generic;
using GameKit;

public class CardSpecialEffect : IEntity
{
    protected class ValueKey
    {
        public static readonly string UserDescription   = "user_description";
        public static readonly string GlobalDescription = "global_description";
        public static readonly string EndedAt           = "ended_at";
    }

    public string UserDescription { get; set; }
    public string GlobalDescription { get; set; }
    /// <summary>
    /// Not parsed here, so callers comparing times must parse this string themselves.
    /// </summary>
    public string EndedAt { get; set; }

    public void Initialize(System.Collections.IDictionary dictionary)
    {
        UserDescription   = dictionary.Value<string>(ValueKey.UserDescription);
        GlobalDescription = dictionary.Value<string>(ValueKey.GlobalDescription);
        EndedAt           = dictionary.Value<string>(ValueKey.EndedAt);
    }
}
