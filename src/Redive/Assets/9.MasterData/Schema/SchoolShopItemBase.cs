/*
 * Holds one shop item row: a content type id, content id and count, a price and two timestamps.
 * Initialize reads them from a dictionary by the ValueKey names, then calls AfterInitialize.
 */
using System;
using System.Collections;
using GameKit;

public class SchoolShopItemBase : IEntity
{
    /// <summary>
    /// Properties keep their defaults until Initialize fills them.
    /// </summary>
    public SchoolShopItemBase() {}

    public int Id { get; set; }
    public int ContentTypeId { get; set; }
    public int ContentId { get; set; }
    public int ContentsCount { get; set; }
    public int Price { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime UpdatedAt { get; set; }

    /// <summary>
    /// All five int columns use Value&lt;int&gt;, and the timestamps use Value&lt;DateTime&gt;.
    /// </summary>
    public void Initialize(IDictionary dictionary)
    {

        Id = dictionary.Value<int>(ValueKey.Id);
        ContentTypeId = dictionary.Value<int>(ValueKey.ContentTypeId);
        ContentId = dictionary.Value<int>(ValueKey.ContentId);
        ContentsCount = dictionary.Value<int>(ValueKey.ContentsCount);
        Price = dictionary.Value<int>(ValueKey.Price);
        CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
        UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);

        // Called after every property is set, so an override sees the loaded values.
        AfterInitialize(dictionary);
    }

    /// <summary>
    /// Empty hook for derived-class setup.
    /// </summary>
    protected virtual void AfterInitialize(IDictionary dictionary)
    {
    }

    /// <summary>
    /// Keys for each dictionary lookup; each must match its column name.
    /// </summary>
    protected class ValueKey
    {
        public static readonly string Id = "id";
        public static readonly string ContentTypeId = "content_type_id";
        public static readonly string ContentId = "content_id";
        public static readonly string ContentsCount = "contents_count";
        public static readonly string Price = "price";
        public static readonly string CreatedAt = "created_at";
        public static readonly string UpdatedAt = "updated_at";
    }
}
