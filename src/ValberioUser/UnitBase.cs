/*
 * Holds one unit record read from a keyed dictionary. Initialize looks up each field under a
 * snake_case key from ValueKey and converts it with the Value<T> helper, while the nested asset
 * code map is built as its own entity through ConvertToEntity. It then hands the same dictionary
 * to AfterInitialize, so a subclass that needs extra fields can override that hook and find every
 * property here already assigned.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using GameKit;

public class UnitBase : IEntity {

    /// <summary>
    /// Each key string must match the dictionary's field name exactly. The property names only
    /// mirror them in PascalCase, so renaming a property is harmless, but changing a string here
    /// changes which entry is read.
    /// </summary>
    protected class ValueKey {
        public static readonly string Id                    = "id";
        public static readonly string Name                  = "name";
        public static readonly string KanaName              = "kana_name";
        public static readonly string LeaderCharacterId     = "leader_character_id";
        public static readonly string Description           = "description";
        public static readonly string AssetCodeMap          = "asset_code_map";
        public static readonly string CreatedAt             = "created_at";
        public static readonly string UpdatedAt             = "updated_at";
        public static readonly string CatchPhrase           = "catch_phrase";
    }

    public int               Id                       { get; set; }
    public string            Name                     { get; set; }
    public string            KanaName                 { get; set; }
    public int               LeaderCharacterId        { get; set; }
    public string            Description              { get; set; }
    public AssetCodeMap      AssetCodeMap             { get; set; }
    public DateTime          CreatedAt                { get; set; }
    public DateTime          UpdatedAt                { get; set; }
    public string            CatchPhrase              { get; set; }

    public void Initialize(IDictionary dictionary) {
        Id                      = dictionary.Value<System.Int32>(ValueKey.Id);
        Name                    = dictionary.Value<System.String>(ValueKey.Name);
        KanaName                = dictionary.Value<System.String>(ValueKey.KanaName);
        LeaderCharacterId       = dictionary.Value<System.Int32>(ValueKey.LeaderCharacterId);
        Description             = dictionary.Value<System.String>(ValueKey.Description);
        AssetCodeMap            = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
        CreatedAt               = dictionary.Value<System.DateTime>(ValueKey.CreatedAt);
        UpdatedAt               = dictionary.Value<System.DateTime>(ValueKey.UpdatedAt);
        CatchPhrase             = dictionary.Value<System.String>(ValueKey.CatchPhrase);

        // This runs after the last assignment, so an override never sees a property still at its
        // default; moving it higher would break that.
        AfterInitialize(dictionary);
    }

    protected virtual void AfterInitialize(IDictionary dictionary) {}
}
