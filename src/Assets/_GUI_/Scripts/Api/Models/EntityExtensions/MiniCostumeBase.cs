/*
 * Maps one mini costume record from an IDictionary of snake_case keys onto typed properties.
 * Initialize reads scalars with Value<T>, the tag ids with List<int>, and AssetCodeMap as a nested
 * entity. It then calls the AfterInitialize hook, which runs only after all properties are
 * assigned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class MiniCostumeBase : IEntity
{
    protected class ValueKey
    {
        public static readonly string Id = "id";
        public static readonly string Name = "name";
        public static readonly string AssetCode = "asset_code";
        public static readonly string CharacterId = "character_id";
        public static readonly string Description = "description";
        public static readonly string Collectable = "collectable";
        public static readonly string OrderNum = "order_num";
        public static readonly string TextTagIds = "text_tag_ids";
        public static readonly string AssetCodeMap = "asset_code_map";
        public static readonly string CreatedAt = "created_at";
        public static readonly string UpdatedAt = "updated_at";
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public string AssetCode { get; set; }
    public int CharacterId { get; set; }
    public string Description { get; set; }
    /// <summary>
    /// Both a single AssetCode string and an AssetCodeMap object are kept. They are filled from
    /// different keys and are not linked to each other here.
    /// </summary>
    public bool Collectable { get; set; }
    public int OrderNum { get; set; }
    public List<int> TextTagIds { get; set; }
    public AssetCodeMap AssetCodeMap { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime UpdatedAt { get; set; }

    public void Initialize(IDictionary dictionary)
    {
        this.Id = dictionary.Value<int>(ValueKey.Id);
        this.Name = dictionary.Value<string>(ValueKey.Name);
        this.AssetCode = dictionary.Value<string>(ValueKey.AssetCode);
        this.CharacterId = dictionary.Value<int>(ValueKey.CharacterId);
        this.Description = dictionary.Value<string>(ValueKey.Description);
        // Collectable is read as a bool straight from the record.
        this.Collectable = dictionary.Value<bool>(ValueKey.Collectable);
        this.OrderNum = dictionary.Value<int>(ValueKey.OrderNum);
        // TextTagIds is read with List<int> as a list of plain integers, not through
        // ConvertToEntityList, because its elements are ids rather than nested records.
        this.TextTagIds = dictionary.List<int>(ValueKey.TextTagIds);
        this.AssetCodeMap = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
        this.CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
        this.UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
        // This stays after every assignment so an override works on the complete entity.
        AfterInitialize(dictionary);
    }

    protected virtual void AfterInitialize(IDictionary dictionary) { }
}
