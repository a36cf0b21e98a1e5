/*
 * Holds one shooting_game_items row: name, a type id, an amount, an optional voice asset key and
 * an asset code map. Initialize reads each column from a dictionary by the ValueKey names,
 * converting the map with ConvertToEntity. It then calls AfterInitialize.
 */
using System;
using System.Collections;
using GameKit;

/*
    CREATE TABLE `shooting_game_items` (
      `id` int(11) NOT NULL,
      `name` varchar(30) NOT NULL,
      `type_id` int(11) NOT NULL,
      `amount` int(11) NOT NULL,
      `receive_voice_asset_code_key` varchar(100) DEFAULT NULL,
      `asset_code_map` longtext NOT NULL,
      `created_at` datetime NOT NULL,
      `updated_at` datetime NOT NULL
*/

public class ShootingGameItemBase : IEntity
{
    /// <summary>
    /// Properties keep their defaults until Initialize runs.
    /// </summary>
    public ShootingGameItemBase() {}

    public int Id { get; set; }
    public string Name { get; set; }
    public int TypeId { get; set; }
    public int Amount { get; set; }
    /// <summary>
    /// The column allows NULL, so callers should not assume this key is present.
    /// </summary>
    public string ReceiveVoiceAssetCodeKey { get; set; }
    public AssetCodeMap AssetCodeMap { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime UpdatedAt { get; set; }

    /// <summary>
    /// Scalars use Value&lt;T&gt;, and only asset_code_map goes through ConvertToEntity to become
    /// an AssetCodeMap.
    /// </summary>
    public void Initialize(IDictionary dictionary)
    {

        Id = dictionary.Value<int>(ValueKey.Id);
        Name = dictionary.Value<string>(ValueKey.Name);
        TypeId = dictionary.Value<int>(ValueKey.TypeId);
        Amount = dictionary.Value<int>(ValueKey.Amount);
        ReceiveVoiceAssetCodeKey = dictionary.Value<string>(ValueKey.ReceiveVoiceAssetCodeKey);
        AssetCodeMap = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
        CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
        UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);

        // Runs after all eight properties are set, so overrides see the complete row.
        AfterInitialize(dictionary);
    }

    /// <summary>
    /// Empty hook for derived-class setup.
    /// </summary>
    protected virtual void AfterInitialize(IDictionary dictionary)
    {
    }

    /// <summary>
    /// Keys must match the shooting_game_items column names.
    /// </summary>
    protected class ValueKey
    {
        public static readonly string Id = "id";
        public static readonly string Name = "name";
        public static readonly string TypeId = "type_id";
        public static readonly string Amount = "amount";
        public static readonly string ReceiveVoiceAssetCodeKey = "receive_voice_asset_code_key";
        public static readonly string AssetCodeMap = "asset_code_map";
        public static readonly string CreatedAt = "created_at";
        public static readonly string UpdatedAt = "updated_at";
    }
}
