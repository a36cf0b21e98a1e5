/*
 * Parses a reply holding management activities, a character list and an int-to-string map of asset
 * codes. AfterInitialize converts each keyed entry, then walks the parsed characters to build a
 * list of icon texture asset codes for the inherited LazyAssetCodes. The loop reads Characters, so
 * the conversions must run before it.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

//DevManagementActivitiesResponse
public class DevManagementActivitiesResponse : ServerResponse
{
    private class ValueKey
    {
        public static readonly string ManagementActivities = "management_activities";
        public static readonly string Characters = "characters";
        public static readonly string SsAssetCodeMap = "ss_asset_code_map";
    }

    public DevManagementActivitiesResponse() { }

    public List<ManagementActivity> ManagementActivities { get; private set; }
    public List<CharacterForList> Characters { get; private set; }
    public Dictionary<int, string> SsAssetCodeMap { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        ManagementActivities = dictionary.ConvertToEntityList<ManagementActivity>(ValueKey.ManagementActivities);
        Characters = dictionary.ConvertToEntityList<CharacterForList>(ValueKey.Characters);
        // The map arrives wrapped in an IntStringMapEntity, and only its Map dictionary is kept.
        SsAssetCodeMap = dictionary.ConvertToEntity<IntStringMapEntity>(ValueKey.SsAssetCodeMap).Map;

        // Codes follow the order of Characters, and duplicates are kept: three characters sharing
        // one icon give three equal entries.
        var assetCodes = new List<string>();
        foreach (var character in Characters)
        {
            assetCodes.Add(character.CharacterUnitIconTextureAssetCode);
        }
        LazyAssetCodes = assetCodes;
    }
}
