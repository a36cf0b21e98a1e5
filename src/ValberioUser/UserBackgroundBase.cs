/*
 * Holds one user's background record. Initialize reads the user and background ids, a list of sub
 * time type ids and two timestamps by their ValueKey strings, then passes the dictionary on to
 * AfterInitialize for any subclass fields.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using GameKit;

public class UserBackgroundBase : IEntity {

    protected class ValueKey {
        public static readonly string UserId                = "user_id";
        public static readonly string BackgroundId          = "background_id";
        public static readonly string SubTimeTypeIds        = "sub_time_type_ids";
        public static readonly string UpdatedAt             = "updated_at";
        public static readonly string CreatedAt             = "created_at";
    }

    public string       UserId               { get; set; }
    public int          BackgroundId         { get; set; }
    public List<int>    SubTimeTypeIds       { get; set; }
    public DateTime     UpdatedAt            { get; set; }
    public DateTime     CreatedAt            { get; set; }

    public void Initialize(IDictionary dictionary) {
        UserId                  = dictionary.Value<System.String>(ValueKey.UserId);
        BackgroundId            = dictionary.Value<System.Int32>(ValueKey.BackgroundId);
        // This entry is read through List<int> instead of Value, so it is taken as a sequence of
        // integers, not a single number.
        SubTimeTypeIds          = dictionary.List<System.Int32>(ValueKey.SubTimeTypeIds);
        UpdatedAt               = dictionary.Value<System.DateTime>(ValueKey.UpdatedAt);
        CreatedAt               = dictionary.Value<System.DateTime>(ValueKey.CreatedAt);

        AfterInitialize(dictionary);
    }

    protected virtual void AfterInitialize(IDictionary dictionary) {}
}
