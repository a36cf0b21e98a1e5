/*
 * Holds one shooting_game_ships row: life, direction type, a weapon id list, two float scales, a
 * count, an asset code map and timestamps. Initialize reads each column from a dictionary by the
 * ValueKey names, then calls AfterInitialize. Three readers are used: Value<T> for scalars,
 * List<int> for the weapon ids and ConvertToEntity for the asset map.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using GameKit;

/*
    CREATE TABLE `shooting_game_ships` (
      `id` int(11) NOT NULL,
      `name` varchar(30) NOT NULL,
      `life` int(11) NOT NULL,
      `direction_type_id` int(11) NOT NULL,
      `weapon_ids` longtext NOT NULL,
      `collider_scale` float NOT NULL,
      `punish_bom_scale` float NOT NULL,
      `punish_bom_count` int(11) NOT NULL,
      `asset_code_map` longtext NOT NULL,
      `created_at` datetime NOT NULL,
      `updated_at` datetime NOT NULL
*/

public class ShootingGameShipBase : IEntity
{
    /// <summary>
    /// Properties keep their defaults until Initialize runs.
    /// </summary>
    public ShootingGameShipBase() {}

    public int Id { get; set; }
    public string Name { get; set; }
    public int Life { get; set; }
    public int DirectionTypeId { get; set; }
    /// <summary>
    /// Built from the weapon_ids longtext column as a list, not read as one value.
    /// </summary>
    public List<int> WeaponIds { get; set; }
    /// <summary>
    /// Read with Value&lt;float&gt; to match the float column type in the table definition.
    /// </summary>
    public float ColliderScale { get; set; }
    public float PunishBomScale { get; set; }
    public int PunishBomCount { get; set; }
    public AssetCodeMap AssetCodeMap { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime UpdatedAt { get; set; }

    /// <summary>
    /// Assigns all eleven properties in declared order. The readers chosen match the column types:
    /// longtext weapon_ids becomes a List&lt;int&gt;, and longtext asset_code_map becomes an
    /// AssetCodeMap.
    /// </summary>
    public void Initialize(IDictionary dictionary)
    {

        Id = dictionary.Value<int>(ValueKey.Id);
        Name = dictionary.Value<string>(ValueKey.Name);
        Life = dictionary.Value<int>(ValueKey.Life);
        DirectionTypeId = dictionary.Value<int>(ValueKey.DirectionTypeId);
        WeaponIds = dictionary.List<int>(ValueKey.WeaponIds);
        ColliderScale = dictionary.Value<float>(ValueKey.ColliderScale);
        PunishBomScale = dictionary.Value<float>(ValueKey.PunishBomScale);
        PunishBomCount = dictionary.Value<int>(ValueKey.PunishBomCount);
        AssetCodeMap = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
        CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
        UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);

        // Runs after every property is set, so an override sees the full row.
        AfterInitialize(dictionary);
    }

    /// <summary>
    /// Empty hook; override it to derive extra state from the same dictionary.
    /// </summary>
    protected virtual void AfterInitialize(IDictionary dictionary)
    {
    }

    /// <summary>
    /// Keys must equal the shooting_game_ships column names; protected, so derived classes can
    /// reuse them.
    /// </summary>
    protected class ValueKey
    {
        public static readonly string Id = "id";
        public static readonly string Name = "name";
        public static readonly string Life = "life";
        public static readonly string DirectionTypeId = "direction_type_id";
        public static readonly string WeaponIds = "weapon_ids";
        public static readonly string ColliderScale = "collider_scale";
        public static readonly string PunishBomScale = "punish_bom_scale";
        public static readonly string PunishBomCount = "punish_bom_count";
        public static readonly string AssetCodeMap = "asset_code_map";
        public static readonly string CreatedAt = "created_at";
        public static readonly string UpdatedAt = "updated_at";
    }
}
