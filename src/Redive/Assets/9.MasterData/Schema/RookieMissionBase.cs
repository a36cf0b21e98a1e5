/*
 * Holds one rookie mission row: id, name, description, a type label, a threshold and the content
 * type id, content id and count. Initialize reads every column from a dictionary by the names in
 * ValueKey, then calls AfterInitialize for derived-class setup. Type stays the raw string from the
 * enum column, so callers compare it against the labels listed in the table definition.
 */
using System;
using System.Collections;
using GameKit;

/*
    CREATE TABLE `rookie_missions` (
      `id` int(11) NOT NULL,
      `name` varchar(30) NOT NULL,
      `description` varchar(256) NOT NULL,
      `type` enum('character','dungeon_wave','dungeon_defeat','story_disabled','field_scenario','story_adv','story_chara','story_etc','story_extra','official_card','caravan','infinite','limit_card','item','skill','open_menu','equip','confirm','content_status','friend_request','equip_enhance','equip_awake_enhance','terget_area','view_time','cut_request','traning_start','gacha', 'gacha_card', 'friend_request_reply', 'connect', 'schedule_area_check', 'schedule_coin_check', 'schedule_item_type_check', 'schedule_set_complate_check', 'equip_mana_circuit') NOT NULL,
      `threshold` int(11) NOT NULL,
      `content_type_id` int(11) DEFAULT NULL,
      `content_id` int(11) DEFAULT NULL,
      `contents_count` int(11) NOT NULL,
      `created_at` datetime NOT NULL,
      `updated_at` datetime NOT NULL
    *)
*/

public class RookieMissionBase : IEntity
{
    /// <summary>
    /// An instance holds only defaults until Initialize is called with a row dictionary.
    /// </summary>
    public RookieMissionBase() {}

    public int Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    /// <summary>
    /// Raw enum label such as character or gacha; no conversion to a C# enum is done here.
    /// </summary>
    public string Type { get; set; }
    public int Threshold { get; set; }
    /// <summary>
    /// The column allows NULL but is declared int, so callers see whatever Value&lt;int&gt; returns
    /// for a missing value.
    /// </summary>
    public int ContentTypeId { get; set; }
    public int ContentId { get; set; }
    public int ContentsCount { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime UpdatedAt { get; set; }

    /// <summary>
    /// Reads the ten columns in property order with Value&lt;T&gt;, keyed by ValueKey, and touches
    /// no other state.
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

        // Comes last so an override can use every property set above.
        AfterInitialize(dictionary);
    }

    /// <summary>
    /// Empty hook; override it to derive extra values from the same dictionary.
    /// </summary>
    protected virtual void AfterInitialize(IDictionary dictionary)
    {
    }

    /// <summary>
    /// Keys must equal the rookie_missions column names; a mismatch makes that lookup read a
    /// different entry.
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
