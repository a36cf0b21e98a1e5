/*
 * Maps one management record from an IDictionary of snake_case keys onto typed properties. Scalars
 * are read with Value<T>, and AssetCodeMap is converted as a nested entity with
 * ConvertToEntity<T>. Initialize ends by calling the empty virtual AfterInitialize, so an override
 * can rely on every property already being set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class ManagementBase : IEntity
{
    protected class ValueKey
    {
        public static readonly string Id = "id";
        public static readonly string Name = "name";
        public static readonly string Description = "description";
        public static readonly string BeganAt = "began_at";
        public static readonly string EndedAt = "ended_at";
        public static readonly string UnlockTypeId = "unlock_type_id";
        public static readonly string Threshold = "threshold";
        public static readonly string AssetCodeMap = "asset_code_map";
        public static readonly string CreatedAt = "created_at";
        public static readonly string UpdatedAt = "updated_at";
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public DateTime BeganAt { get; set; }
    public DateTime EndedAt { get; set; }
    public int UnlockTypeId { get; set; }
    public int Threshold { get; set; }
    public AssetCodeMap AssetCodeMap { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime UpdatedAt { get; set; }

    public void Initialize(IDictionary dictionary)
    {
        this.Id = dictionary.Value<int>(ValueKey.Id);
        this.Name = dictionary.Value<string>(ValueKey.Name);
        this.Description = dictionary.Value<string>(ValueKey.Description);
        this.BeganAt = dictionary.Value<DateTime>(ValueKey.BeganAt);
        this.EndedAt = dictionary.Value<DateTime>(ValueKey.EndedAt);
        // UnlockTypeId and Threshold are stored as plain ints. This class does not interpret how a
        // threshold applies for a given unlock type.
        this.UnlockTypeId = dictionary.Value<int>(ValueKey.UnlockTypeId);
        this.Threshold = dictionary.Value<int>(ValueKey.Threshold);
        // AssetCodeMap is the only nested object; it is built from the sub-dictionary under its
        // key.
        this.AssetCodeMap = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
        this.CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
        this.UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
        // The hook is called last so derived state can be computed from complete data.
        AfterInitialize(dictionary);
    }

    protected virtual void AfterInitialize(IDictionary dictionary) { }
}
