/*
 * Maps one login bonus record, received as a non-generic IDictionary keyed by snake_case field
 * names, onto typed properties. Initialize reads each key named in the nested ValueKey table.
 * Scalars are converted with Value<T>, the bonus list with ConvertToEntityList<Content>, and each
 * nested map object with ConvertToEntity<T>. The AfterInitialize hook runs last, so a subclass
 * overriding it can rely on every property already having been assigned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class LoginBonusBase : IEntity
{
    /// <summary>
    /// Holds the wire names of the record's fields. It is protected, so a subclass's
    /// AfterInitialize can read extra entries, or re-read these ones, with the same spellings.
    /// Changing a string here changes which dictionary entry a property is filled from.
    /// </summary>
    protected class ValueKey
    {
        public static readonly string Id = "id";
        public static readonly string Name = "name";
        public static readonly string CharacterId = "character_id";
        public static readonly string Bonuses = "bonuses";
        public static readonly string CommentsMap = "comments_map";
        public static readonly string BeganOn = "began_on";
        public static readonly string EndedOn = "ended_on";
        public static readonly string AssetCodeMap = "asset_code_map";
        public static readonly string CreatedAt = "created_at";
        public static readonly string UpdatedAt = "updated_at";
        public static readonly string CostumeId = "costume_id";
        public static readonly string MotionsMap = "motions_map";
        public static readonly string VoicesMap = "voices_map";
        public static readonly string Type = "type";
        public static readonly string CostumeIdsMap = "costume_ids_map";
        public static readonly string StoryIdsMap = "story_ids_map";
        public static readonly string LipSyncsMap = "lip_syncs_map";
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public int CharacterId { get; set; }
    public List<Content> Bonuses { get; set; }
    public CommentsMap CommentsMap { get; set; }
    public DateTime BeganOn { get; set; }
    public DateTime EndedOn { get; set; }
    public AssetCodeMap AssetCodeMap { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime UpdatedAt { get; set; }
    public int CostumeId { get; set; }
    public MotionsMap MotionsMap { get; set; }
    public VoicesMap VoicesMap { get; set; }
    public string Type { get; set; }
    public CostumeIdsMap CostumeIdsMap { get; set; }
    public StoryIdsMap StoryIdsMap { get; set; }
    public LipSyncsMap LipSyncsMap { get; set; }

    /// <summary>
    /// Fills the entity in place from one decoded record. Every property is assigned on each call,
    /// so calling it again on the same object replaces all values with those of the new dictionary.
    /// </summary>
    public void Initialize(IDictionary dictionary)
    {
        this.Id = dictionary.Value<int>(ValueKey.Id);
        this.Name = dictionary.Value<string>(ValueKey.Name);
        this.CharacterId = dictionary.Value<int>(ValueKey.CharacterId);
        // Bonuses is the only list in this entity. Its elements are built as Content entities, not
        // read as a raw value.
        this.Bonuses = dictionary.ConvertToEntityList<Content>(ValueKey.Bonuses);
        // Each map property is a nested object converted into its own entity type from the
        // sub-dictionary under its key, unlike the scalar reads around it.
        this.CommentsMap = dictionary.ConvertToEntity<CommentsMap>(ValueKey.CommentsMap);
        this.BeganOn = dictionary.Value<DateTime>(ValueKey.BeganOn);
        this.EndedOn = dictionary.Value<DateTime>(ValueKey.EndedOn);
        this.AssetCodeMap = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
        this.CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
        this.UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
        this.CostumeId = dictionary.Value<int>(ValueKey.CostumeId);
        this.MotionsMap = dictionary.ConvertToEntity<MotionsMap>(ValueKey.MotionsMap);
        this.VoicesMap = dictionary.ConvertToEntity<VoicesMap>(ValueKey.VoicesMap);
        this.Type = dictionary.Value<string>(ValueKey.Type);
        this.CostumeIdsMap = dictionary.ConvertToEntity<CostumeIdsMap>(ValueKey.CostumeIdsMap);
        this.StoryIdsMap = dictionary.ConvertToEntity<StoryIdsMap>(ValueKey.StoryIdsMap);
        this.LipSyncsMap = dictionary.ConvertToEntity<LipSyncsMap>(ValueKey.LipSyncsMap);
        // This call comes after all assignments so an override can combine any of the properties;
        // moving it earlier would give the hook a half-filled object.
        AfterInitialize(dictionary);
    }

    protected virtual void AfterInitialize(IDictionary dictionary) { }
}
