/*
 * Holds one shooting_games row: id, name, an asset code map and timestamps. Initialize fills these
 * from a dictionary by the ValueKey names, then calls AfterInitialize.
 */
using System;
using System.Collections;
using GameKit;

/*
    CREATE TABLE `shooting_games` (
      `id` int(11) NOT NULL,
      `name` varchar(30) NOT NULL,
      `asset_code_map` longtext NOT NULL,
      `created_at` datetime NOT NULL,
      `updated_at` datetime NOT NULL
*/

public class ShootingGameBase : IEntity
{
    /// <summary>
    /// Properties keep their defaults until Initialize runs.
    /// </summary>
    public ShootingGameBase() {}

    public int Id { get; set; }
    public string Name { get; set; }
    public AssetCodeMap AssetCodeMap { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime UpdatedAt { get; set; }

    public void Initialize(IDictionary dictionary)
    {

        Id = dictionary.Value<int>(ValueKey.Id);
        Name = dictionary.Value<string>(ValueKey.Name);
        // The longtext column is turned into an AssetCodeMap object by ConvertToEntity rather than
        // kept as a string.
        AssetCodeMap = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
        CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
        UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);

        // Runs after every property is assigned.
        AfterInitialize(dictionary);
    }

    /// <summary>
    /// Empty hook for derived-class setup.
    /// </summary>
    protected virtual void AfterInitialize(IDictionary dictionary)
    {
    }

    /// <summary>
    /// Keys must match the shooting_games column names.
    /// </summary>
    protected class ValueKey
    {
        public static readonly string Id = "id";
        public static readonly string Name = "name";
        public static readonly string AssetCodeMap = "asset_code_map";
        public static readonly string CreatedAt = "created_at";
        public static readonly string UpdatedAt = "updated_at";
    }
}
