/*
 * A slim character record for lists: Initialize reads an id, a name and the asset code map that
 * the asset code getters of this partial class query.
 */
using System.Collections;
using GameKit;

public partial class CharacterForList : IEntity
{
    private class ValueKey
    {
        public static readonly string Id = "id";
        public static readonly string Name = "name";
        public static readonly string AssetCodeMap = "asset_code_map";
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public AssetCodeMap AssetCodeMap { get; set; }

    public void Initialize(IDictionary dictionary)
    {
        Id = dictionary.Value<int>(ValueKey.Id);
        Name = dictionary.Value<string>(ValueKey.Name);
        // The asset code getters dereference AssetCodeMap, so they throw NullReferenceException if
        // this leaves it null.
        AssetCodeMap = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
    }

    public enum AssetType
    {
        //　顔
        CharacterIcon = 1,
        //　全身
        CharacterList = 2,
        CharacterUnitIcon = 3,
    }
}
