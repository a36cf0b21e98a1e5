/*
 * Unpacks a background catalogue response: the background list, the user's entries and a user
 * item. It then pairs each background with the user's entry, gathers asset codes for deferred
 * loading and builds filtering tag lookups. AfterInitialize runs these steps in order because the
 * pairing needs both lists, and the combined tag map needs the two single maps built just before
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class BackgroundListResponse : ServerResponse
{
    public List<Background> Backgrounds { get; private set; }

    public List<UserBackground> UserBackgrounds { get; private set; }

    public UserItem UserItem { get; private set; }

    public Dictionary<Background, UserBackground> UserBackgroundMap;

    public Dictionary<int, FilteringTextTagGroup> FilteringTextTagGroupMap { get; private set; }

    public Dictionary<int, FilteringTextTag> FilteringTextTagMap { get; private set; }

    public Dictionary<int, Dictionary<int, FilteringTextTag>> FilteringTextTagsMap { get; private set; }

    class ValueKey
    {
        public static readonly string Backgrounds = "backgrounds";
        public static readonly string UserBackgrounds = "user_backgrounds";
        public static readonly string UserItem = "user_item";
        public static readonly string FilteringTextTagGroups = "filtering_text_tag_groups";
        public static readonly string FilteringTextTags = "filtering_text_tags";
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        Backgrounds = dictionary.ConvertToEntityList<Background>(ValueKey.Backgrounds);
        UserBackgrounds = dictionary.ConvertToEntityList<UserBackground>(ValueKey.UserBackgrounds);
        UserItem = dictionary.ConvertToEntity<UserItem>(ValueKey.UserItem);

        UserBackgroundMap = new Dictionary<Background, UserBackground>();

        var assetCodes = new List<string>();

        Backgrounds.ForEach(_background =>
        {
            // Find returns the first entry whose BackgroundId matches, or the default value when
            // none does, so every background gets a map entry even if the user has no entry for
            // it. The scan runs once per background, so 20 backgrounds against 15 user entries
            // cost up to 300 comparisons. Add throws if the same background key occurs twice.
            UserBackground _userBackground = UserBackgrounds.Find(_users => _users.BackgroundId == _background.Id);
                UserBackgroundMap.Add(_background, _userBackground);
                // Each time type adds a texture code and an icon code, so 3 backgrounds with 2
                // time types each yield 12 codes; duplicates are kept.
                _background.AllTimeTypes.ForEach(_timeType =>
                {
                    assetCodes.Add(_background.TimeTypeTextureAssetCode(_timeType));
                    assetCodes.Add(_background.TimeTypeIconAssetCode(_timeType));
                });
        });
        LazyAssetCodes = assetCodes;

        FilteringTextTagGroupMap =
            FilteringUtil.FilteringTextTagGroupMap(
                dictionary.ConvertToEntityList<FilteringTextTagGroup>(ValueKey.FilteringTextTagGroups));
        FilteringTextTagMap =
            FilteringUtil.FilteringTextTagMap(
                dictionary.ConvertToEntityList<FilteringTextTag>(ValueKey.FilteringTextTags));
        // Built from the two maps assigned above, so it must stay after them.
        FilteringTextTagsMap =
            FilteringUtil.FilteringTextTagsMap(FilteringTextTagGroupMap, FilteringTextTagMap);
    }
}
