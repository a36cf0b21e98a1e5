/*
 * Maps one revival event record from an IDictionary of snake_case keys onto typed properties.
 * Initialize reads ids and timestamps with Value<T> and converts AssetCodeMap with
 * ConvertToEntity<T>. It finishes by calling the empty virtual AfterInitialize, so a subclass
 * override runs on a fully populated object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class RevivalEventBase : IEntity
{
    protected class ValueKey
    {
        public static readonly string Id = "id";
        public static readonly string EventId = "event_id";
        public static readonly string EventAnnounceId = "event_announce_id";
        public static readonly string CampaignId = "campaign_id";
        public static readonly string BeganAt = "began_at";
        public static readonly string EndedAt = "ended_at";
        public static readonly string AssetCodeMap = "asset_code_map";
        public static readonly string CreatedAt = "created_at";
        public static readonly string UpdatedAt = "updated_at";
    }

    public int Id { get; set; }
    /// <summary>
    /// EventId, EventAnnounceId and CampaignId are plain ints copied from the record. The class
    /// stores only these ids, not the entities they point at.
    /// </summary>
    public int EventId { get; set; }
    public int EventAnnounceId { get; set; }
    public int CampaignId { get; set; }
    /// <summary>
    /// BeganAt and EndedAt are stored as read; their order is not checked here.
    /// </summary>
    public DateTime BeganAt { get; set; }
    public DateTime EndedAt { get; set; }
    public AssetCodeMap AssetCodeMap { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime UpdatedAt { get; set; }

    public void Initialize(IDictionary dictionary)
    {
        this.Id = dictionary.Value<int>(ValueKey.Id);
        this.EventId = dictionary.Value<int>(ValueKey.EventId);
        this.EventAnnounceId = dictionary.Value<int>(ValueKey.EventAnnounceId);
        this.CampaignId = dictionary.Value<int>(ValueKey.CampaignId);
        this.BeganAt = dictionary.Value<DateTime>(ValueKey.BeganAt);
        this.EndedAt = dictionary.Value<DateTime>(ValueKey.EndedAt);
        this.AssetCodeMap = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
        this.CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
        this.UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
        // The hook stays last so it sees every assigned property.
        AfterInitialize(dictionary);
    }

    protected virtual void AfterInitialize(IDictionary dictionary) { }
}
