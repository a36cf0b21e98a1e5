/*
 * Maps one management activity record from an IDictionary of snake_case keys onto typed
 * properties. Initialize reads scalars such as costs, points and timestamps with Value<T>. Three
 * nested map objects are converted with ConvertToEntity<T>. The AfterInitialize hook is called
 * last, so a subclass can rely on all fields being filled when it runs. The class holds data only;
 * it contains no logic that compares times or checks conditions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class ManagementActivityBase : IEntity
{
    /// <summary>
    /// Wire names for every field of the record. They are protected so a derived class's
    /// AfterInitialize can look up the same keys. A typo here leaves the matching property filled
    /// from the wrong entry, or from none.
    /// </summary>
    protected class ValueKey
    {
        public static readonly string Id = "id";
        public static readonly string Name = "name";
        public static readonly string Description = "description";
        public static readonly string Ap = "ap";
        public static readonly string Minute = "minute";
        public static readonly string ProducePoint = "produce_point";
        public static readonly string LovePoint = "love_point";
        public static readonly string DropJewelsRangeMap = "drop_jewels_range_map";
        public static readonly string DropItemsRangeMap = "drop_items_range_map";
        public static readonly string TextMap = "text_map";
        public static readonly string SsAssetCodeSuffix = "ss_asset_code_suffix";
        public static readonly string SsMotionId = "ss_motion_id";
        public static readonly string BeganAt = "began_at";
        public static readonly string EndedAt = "ended_at";
        public static readonly string CampaignBeganAt = "campaign_began_at";
        public static readonly string CampaignEndedAt = "campaign_ended_at";
        public static readonly string Type = "type";
        public static readonly string UnlockConditionHash = "unlock_condition_hash";
        public static readonly string AssetCodeMap = "asset_code_map";
        public static readonly string CreatedAt = "created_at";
        public static readonly string UpdatedAt = "updated_at";
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public int Ap { get; set; }
    public int Minute { get; set; }
    public int ProducePoint { get; set; }
    public int LovePoint { get; set; }
    public DropJewelsRangeMap DropJewelsRangeMap { get; set; }
    public DropItemsRangeMap DropItemsRangeMap { get; set; }
    public TextMap TextMap { get; set; }
    public string SsAssetCodeSuffix { get; set; }
    public int SsMotionId { get; set; }
    public DateTime BeganAt { get; set; }
    public DateTime EndedAt { get; set; }
    public DateTime CampaignBeganAt { get; set; }
    public DateTime CampaignEndedAt { get; set; }
    public string Type { get; set; }
    public string UnlockConditionHash { get; set; }
    public AssetCodeMap AssetCodeMap { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime UpdatedAt { get; set; }

    /// <summary>
    /// Copies each key into its property, overwriting whatever the object held before. The order of
    /// assignments has no bearing on the result except that AfterInitialize must stay last.
    /// </summary>
    public void Initialize(IDictionary dictionary)
    {
        this.Id = dictionary.Value<int>(ValueKey.Id);
        this.Name = dictionary.Value<string>(ValueKey.Name);
        this.Description = dictionary.Value<string>(ValueKey.Description);
        this.Ap = dictionary.Value<int>(ValueKey.Ap);
        this.Minute = dictionary.Value<int>(ValueKey.Minute);
        this.ProducePoint = dictionary.Value<int>(ValueKey.ProducePoint);
        this.LovePoint = dictionary.Value<int>(ValueKey.LovePoint);
        // The two drop range maps and TextMap are nested objects, each turned into its own entity
        // type from the sub-dictionary under its key.
        this.DropJewelsRangeMap = dictionary.ConvertToEntity<DropJewelsRangeMap>(ValueKey.DropJewelsRangeMap);
        this.DropItemsRangeMap = dictionary.ConvertToEntity<DropItemsRangeMap>(ValueKey.DropItemsRangeMap);
        this.TextMap = dictionary.ConvertToEntity<TextMap>(ValueKey.TextMap);
        // SsAssetCodeSuffix is stored as a bare string and SsMotionId as an int. No asset code is
        // assembled from them here.
        this.SsAssetCodeSuffix = dictionary.Value<string>(ValueKey.SsAssetCodeSuffix);
        this.SsMotionId = dictionary.Value<int>(ValueKey.SsMotionId);
        // Two separate time windows are kept, BeganAt/EndedAt and CampaignBeganAt/CampaignEndedAt.
        // Both are stored as read and are not compared or ordered here.
        this.BeganAt = dictionary.Value<DateTime>(ValueKey.BeganAt);
        this.EndedAt = dictionary.Value<DateTime>(ValueKey.EndedAt);
        this.CampaignBeganAt = dictionary.Value<DateTime>(ValueKey.CampaignBeganAt);
        this.CampaignEndedAt = dictionary.Value<DateTime>(ValueKey.CampaignEndedAt);
        this.Type = dictionary.Value<string>(ValueKey.Type);
        // UnlockConditionHash is kept as the raw string; it is not parsed into conditions by this
        // class.
        this.UnlockConditionHash = dictionary.Value<string>(ValueKey.UnlockConditionHash);
        this.AssetCodeMap = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
        this.CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
        this.UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
        // This comes after every assignment so a subclass override sees the fully populated
        // entity.
        AfterInitialize(dictionary);
    }

    protected virtual void AfterInitialize(IDictionary dictionary) { }
}
