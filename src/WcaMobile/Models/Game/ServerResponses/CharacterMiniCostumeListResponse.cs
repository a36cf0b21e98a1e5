/*
 * Unpacks the mini costume list for one character. It reads the released SD asset codes, the
 * filtering tag groups and tags, and a background texture code. The groups and tags are turned
 * into lookup maps through FilteringUtil. Every mini costume's asset and icon codes are collected
 * into LazyAssetCodes.
 */
using System.Collections.Generic;
using System.Collections;
using GameKit;

public class CharacterMiniCostumeListResponse : ServerResponse
{
    public Character Character { get; private set; }

    public List<MiniCostume> MiniCostumes { get; private set; }

    public List<string> ReleasedSdAssetCodes { get; private set; }

    public Dictionary<int, FilteringTextTagGroup> FilteringTextTagGroupMap { get; private set; }

    public Dictionary<int, FilteringTextTag> FilteringTextTagMap { get; private set; }

    public Dictionary<int, Dictionary<int, FilteringTextTag>> FilteringTextTagsMap { get; private set; }

    public string BackgroundTextureAssetCode { get; private set; }

    protected override void AfterInitialize ( IDictionary dictionary ) {
        Character = dictionary.ConvertToEntity<Character> (ValueKey.Character);
        MiniCostumes = dictionary.ConvertToEntityList<MiniCostume> (ValueKey.MiniCostumes);
        ReleasedSdAssetCodes = dictionary.List<string> (ValueKey.ReleasedSdAssetCodes);
        var groups = dictionary.ConvertToEntityList<FilteringTextTagGroup> (ValueKey.FilteringTextTagGroups);
        var tags = dictionary.ConvertToEntityList<FilteringTextTag> (ValueKey.FilteringTextTags);
        // The group map and the tag map must both be built before the combined map, because
        // FilteringTextTagsMap is derived from those two results rather than from the raw lists.
        FilteringTextTagGroupMap = FilteringUtil.FilteringTextTagGroupMap (groups);
        FilteringTextTagMap = FilteringUtil.FilteringTextTagMap (tags);
        FilteringTextTagsMap = FilteringUtil.FilteringTextTagsMap (FilteringTextTagGroupMap, FilteringTextTagMap);

        BackgroundTextureAssetCode = dictionary.Value<string> (ValueKey.BackgroundTextureAssetCode);

        // Each mini costume adds exactly two codes, asset then icon, with no empty check, so three
        // costumes give six entries.
        List<string> lazyAssetCodes = new List<string> ();
        MiniCostumes.ForEach (delegate ( MiniCostume _miniCostume ) {
            lazyAssetCodes.Add (_miniCostume.AssetCode);
            lazyAssetCodes.Add (_miniCostume.IconAssetCode);
        });
        LazyAssetCodes = lazyAssetCodes;
    }

    private class ValueKey {
        public static readonly string Character = "character";
        public static readonly string MiniCostumes = "mini_costumes";
        public static readonly string ReleasedSdAssetCodes = "released_sd_asset_codes";
        public static readonly string FilteringTextTagGroups = "filtering_text_tag_groups";
        public static readonly string FilteringTextTags = "filtering_text_tags";
        public static readonly string BackgroundTextureAssetCode = "background_texture_asset_code";
    }
}
