/*
 * Holds one rookie mission row for the card level mission named in the comment below. It has the
 * same ten fields as the other rookie mission rows: id, name, description, type, threshold,
 * content type id, content id, count and timestamps. Initialize fills them from a dictionary by
 * the ValueKey names, then calls AfterInitialize.
 */
using System;
using System.Collections;
using GameKit;

/*
    BatchRookieMission.TripleDestMissionMultipleCardLevel 向けのMaster
*/

public class RookieMissionCardLevelBase : IEntity
{
    /// <summary>
    /// Properties keep their defaults until Initialize runs.
    /// </summary>
    public RookieMissionCardLevelBase() {}

    public int Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public string Type { get; set; }
    public int Threshold { get; set; }
    public int ContentTypeId { get; set; }
    public int ContentId { get; set; }
    public int ContentsCount { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime UpdatedAt { get; set; }

    /// <summary>
    /// Each property is read with Value&lt;T&gt; from the key of the same name in ValueKey.
    /// </summary>
    public void Initialize(IDictionary dictionary)
    {

        Id = dictionary.Value<int>(ValueKey.Id);
        Name = dictionary.Value<string>(ValueKey.Name);
        Description = dictionary.Value<string>(ValueKey.Description);
        Type = dictionary.Value<string>(ValueKey.Type);
        Threshold = dictionary.Value<int>(ValueKey.Threshold);
        ContentTypeId = dictionary.Value<int>(ValueKey.ContentTypeId);
        ContentId = dictionary.Value<int>(ValueKey.ContentId);
        ContentsCount = dictionary.Value<int>(ValueKey.ContentsCount);
        CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
        UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);

        // Runs after every property is assigned, so overrides see a complete row.
        AfterInitialize(dictionary);
    }

    /// <summary>
    /// Empty hook for derived classes to extend loading.
    /// </summary>
    protected virtual void AfterInitialize(IDictionary dictionary)
    {
    }

    /// <summary>
    /// Column-name keys; protected, so derived classes can reuse them.
    /// </summary>
    protected class ValueKey
    {
        public static readonly string Id = "id";
        public static readonly string Name = "name";
        public static readonly string Description = "description";
        public static readonly string Type = "type";
        public static readonly string Threshold = "threshold";
        public static readonly string ContentTypeId = "content_type_id";
        public static readonly string ContentId = "content_id";
        public static readonly string ContentsCount = "contents_count";
        public static readonly string CreatedAt = "created_at";
        public static readonly string UpdatedAt = "updated_at";
    }
}
