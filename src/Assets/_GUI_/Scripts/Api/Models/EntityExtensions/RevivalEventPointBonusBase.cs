/*
 * Maps one point bonus entry of a revival event from an IDictionary of snake_case keys onto flat
 * int and DateTime properties, all read with Value<T>. There are no nested entities or lists.
 * After the assignments, Initialize calls the empty virtual AfterInitialize, which a subclass can
 * override to derive extra state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class RevivalEventPointBonusBase : IEntity
{
    protected class ValueKey
    {
        public static readonly string Id = "id";
        public static readonly string RevivalEventId = "revival_event_id";
        public static readonly string Point = "point";
        public static readonly string OriginalTypeId = "original_type_id";
        public static readonly string ContentTypeId = "content_type_id";
        public static readonly string ContentId = "content_id";
        public static readonly string ContentsCount = "contents_count";
        public static readonly string CreatedAt = "created_at";
        public static readonly string UpdatedAt = "updated_at";
    }

    public int Id { get; set; }
    public int RevivalEventId { get; set; }
    /// <summary>
    /// Point, OriginalTypeId and the three content fields are kept as separate ints. This class
    /// neither groups nor validates them.
    /// </summary>
    public int Point { get; set; }
    public int OriginalTypeId { get; set; }
    public int ContentTypeId { get; set; }
    public int ContentId { get; set; }
    public int ContentsCount { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime UpdatedAt { get; set; }

    public void Initialize(IDictionary dictionary)
    {
        this.Id = dictionary.Value<int>(ValueKey.Id);
        this.RevivalEventId = dictionary.Value<int>(ValueKey.RevivalEventId);
        this.Point = dictionary.Value<int>(ValueKey.Point);
        this.OriginalTypeId = dictionary.Value<int>(ValueKey.OriginalTypeId);
        this.ContentTypeId = dictionary.Value<int>(ValueKey.ContentTypeId);
        this.ContentId = dictionary.Value<int>(ValueKey.ContentId);
        this.ContentsCount = dictionary.Value<int>(ValueKey.ContentsCount);
        this.CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
        this.UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
        // This runs after all properties are assigned, so an override can combine any of them.
        AfterInitialize(dictionary);
    }

    protected virtual void AfterInitialize(IDictionary dictionary) { }
}
