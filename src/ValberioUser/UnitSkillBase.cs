/*
 * Holds one unit skill record read from a keyed dictionary. Initialize reads every field under its
 * ValueKey string, covering ints, strings, a float rate, dates and an id list, and builds the
 * asset code map as a nested entity. It then calls AfterInitialize with the same dictionary, so a
 * subclass can read further fields once all of these properties are set.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using GameKit;

public class UnitSkillBase : IEntity {

    /// <summary>
    /// This key holder is declared static, unlike those in the neighbouring entities, so it cannot
    /// be instantiated or derived from. A subclass keeps its extra keys in its own constants rather
    /// than extending this class.
    /// </summary>
    protected static class ValueKey {
        public static readonly string Id                        = "id";
        public static readonly string Name                      = "name";
        public static readonly string Description               = "description";
        public static readonly string TypeId                    = "type_id";
        public static readonly string CharacterIds              = "character_ids";
        public static readonly string EffectRate                = "effect_rate";
        public static readonly string BeganAt                   = "began_at";
        public static readonly string EndedAt                   = "ended_at";
        public static readonly string AssetCodeMap              = "asset_code_map";
        public static readonly string CreatedAt                 = "created_at";
        public static readonly string UpdatedAt                 = "updated_at";
    }

    public int            Id                   { get; set; }
    public string         Name                 { get; set; }
    public string         Description          { get; set; }
    public int            TypeId               { get; set; }
    public List<int>      CharacterIds         { get; set; }
    public float          EffectRate           { get; set; }
    public DateTime       BeganAt              { get; set; }
    public DateTime       EndedAt              { get; set; }
    public AssetCodeMap   AssetCodeMap         { get; set; }
    public DateTime       CreatedAt            { get; set; }
    public DateTime       UpdatedAt            { get; set; }

    public void Initialize(IDictionary dictionary) {
        Id                     = dictionary.Value<System.Int32>(ValueKey.Id);
        Name                   = dictionary.Value<System.String>(ValueKey.Name);
        Description            = dictionary.Value<System.String>(ValueKey.Description);
        TypeId                 = dictionary.Value<System.Int32>(ValueKey.TypeId);
        // CharacterIds is the only collection here and is read through List<int> instead of Value,
        // so its entry is taken as a sequence of integers rather than a single one.
        CharacterIds           = dictionary.List<System.Int32>(ValueKey.CharacterIds);
        // EffectRate is the only float in these entities and is read with Value<Single>, so
        // fractional values are kept as given.
        EffectRate             = dictionary.Value<System.Single>(ValueKey.EffectRate);
        BeganAt                = dictionary.Value<System.DateTime>(ValueKey.BeganAt);
        EndedAt                = dictionary.Value<System.DateTime>(ValueKey.EndedAt);
        AssetCodeMap           = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
        CreatedAt              = dictionary.Value<System.DateTime>(ValueKey.CreatedAt);
        UpdatedAt              = dictionary.Value<System.DateTime>(ValueKey.UpdatedAt);

        AfterInitialize(dictionary);
    }

    protected virtual void AfterInitialize(IDictionary dictionary) {}
}
