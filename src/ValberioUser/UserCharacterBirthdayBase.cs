/*
 * Holds one user's progress on one character birthday in a given year: ids, a nested materials
 * map, two integer id lists and timestamps. Initialize reads scalars through Value<T>, the map
 * through ConvertToEntity and the lists through List<int>. It then calls AfterInitialize, so a
 * subclass sees all properties set.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using GameKit;

public class UserCharacterBirthdayBase : IEntity {

    protected class ValueKey {
        public static readonly string UserId                        = "user_id";
        public static readonly string CharacterBirthdayId           = "character_birthday_id";
        public static readonly string Year                          = "year";
        public static readonly string MaterialsMap                  = "materials_map";
        public static readonly string MadeProductIds                = "made_product_ids";
        public static readonly string ReceivedCelebrationIds        = "received_celebration_ids";
        public static readonly string UpdatedAt                     = "updated_at";
        public static readonly string CreatedAt                     = "created_at";
    }

    public string               UserId                       { get; set; }
    public int                  CharacterBirthdayId          { get; set; }
    public int                  Year                         { get; set; }
    public MaterialsMap         MaterialsMap                 { get; set; }
    /// <summary>
    /// MadeProductIds and ReceivedCelebrationIds come from separate keys, and Initialize neither
    /// merges nor deduplicates them.
    /// </summary>
    public List<int>            MadeProductIds               { get; set; }
    public List<int>            ReceivedCelebrationIds       { get; set; }
    public DateTime             UpdatedAt                    { get; set; }
    public DateTime             CreatedAt                    { get; set; }

    public void Initialize(IDictionary dictionary) {
        UserId                  = dictionary.Value<System.String>(ValueKey.UserId);
        CharacterBirthdayId     = dictionary.Value<System.Int32>(ValueKey.CharacterBirthdayId);
        Year                    = dictionary.Value<System.Int32>(ValueKey.Year);
        // MaterialsMap is built as a nested entity of its own type rather than read as a single
        // value, so its entry holds its own sub-fields.
        MaterialsMap            = dictionary.ConvertToEntity<MaterialsMap>(ValueKey.MaterialsMap);
        MadeProductIds          = dictionary.List<System.Int32>(ValueKey.MadeProductIds);
        ReceivedCelebrationIds  = dictionary.List<System.Int32>(ValueKey.ReceivedCelebrationIds);
        UpdatedAt               = dictionary.Value<System.DateTime>(ValueKey.UpdatedAt);
        CreatedAt               = dictionary.Value<System.DateTime>(ValueKey.CreatedAt);

        // This is the last step, after both lists and the map are assigned.
        AfterInitialize(dictionary);
    }

    protected virtual void AfterInitialize(IDictionary dictionary) {}

}
