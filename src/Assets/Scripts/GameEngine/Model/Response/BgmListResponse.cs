/*
 * Unpacks a BGM catalogue response: the track list, the user's tracks, a default track and a list
 * of units, and derives lookups from them. Units are indexed by Id, each track is paired with the
 * user's entry, and non-empty track asset codes are queued for deferred loading. Two filtering tag
 * sets are then built, one from the general tag keys and one from the event-BGM keys. Within each
 * set, the combined map depends on the two maps built just before it.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class BgmListResponse : ServerResponse
{
    public List<Bgm> Bgms { get; private set; }

    public List<UserBgm> UserBgms { get; private set; }

    public Bgm DefaultBgm { get; private set; }

    public Dictionary<int, Unit> UnitMap { get; private set; }

    public Dictionary<Bgm, UserBgm> UserBgmMap;

    public Dictionary<int, FilteringTextTagGroup> FilteringTextTagGroupMap { get; private set; }

    public Dictionary<int, FilteringTextTag> FilteringTextTagMap { get; private set; }

    public Dictionary<int, Dictionary<int, FilteringTextTag>> FilteringTextTagsMap { get; private set; }

    public Dictionary<int, FilteringTextTagGroup> FilteringTextTagGroupMapForEventBgms { get; private set; }

    public Dictionary<int, FilteringTextTag> FilteringTextTagMapForEventBgms { get; private set; }

    public Dictionary<int, Dictionary<int, FilteringTextTag>> FilteringTextTagsMapForEventBgms { get; private set; }

    class ValueKey
    {
        public static readonly string Bgms = "bgms";
        public static readonly string UserBgms = "user_bgms";
        public static readonly string DefaultBgm = "default_bgm";
        public static readonly string Units = "units";
        public static readonly string FilteringTextTagGroups = "filtering_text_tag_groups";
        public static readonly string FilteringTextTags = "filtering_text_tags";
        public static readonly string FilteringTextTagGroupsForEventBgms = "filtering_text_tag_groups_for_event_bgms";
        public static readonly string FilteringTextTagsForEventBgms = "filtering_text_tags_for_event_bgms";
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        Bgms = dictionary.ConvertToEntityList<Bgm>(ValueKey.Bgms);
        UserBgms = dictionary.ConvertToEntityList<UserBgm>(ValueKey.UserBgms);
        DefaultBgm = dictionary.ConvertToEntity<Bgm>(ValueKey.DefaultBgm);

        // Despite its name, this local holds the list read from "units". It is re-indexed by Id,
        // and Add throws if two units share an Id.
        var unitMap = dictionary.ConvertToEntityList<Unit>(ValueKey.Units);
        UnitMap = new Dictionary<int, Unit>();
        foreach (var unit in unitMap)
        {
            UnitMap.Add(unit.Id, unit);
        }

        UserBgmMap = new Dictionary<Bgm, UserBgm>();

        var assetCodes = new List<string>();

        Bgms.ForEach(_bgm =>
        {
            // Each track gets an entry even when the user has no matching UserBgm; in that case
            // Find yields the default value. DefaultBgm is not part of this loop, so it is neither
            // paired nor queued unless it also appears in Bgms.
            UserBgm _userBgm = UserBgms.Find(_users => _users.BgmId == _bgm.Id);
            UserBgmMap.Add(_bgm, _userBgm);
            // Tracks whose asset code is null or empty are skipped, so 5 tracks with one empty
            // code give 4 codes.
            if (!string.IsNullOrEmpty(_bgm.BgmAssetCode))
            {
                assetCodes.Add(_bgm.BgmAssetCode);
            }
        });
        LazyAssetCodes = assetCodes;

        FilteringTextTagGroupMap =
            FilteringUtil.FilteringTextTagGroupMap(
                dictionary.ConvertToEntityList<FilteringTextTagGroup>(ValueKey.FilteringTextTagGroups));
        FilteringTextTagMap =
            FilteringUtil.FilteringTextTagMap(
                dictionary.ConvertToEntityList<FilteringTextTag>(ValueKey.FilteringTextTags));
        FilteringTextTagsMap =
            FilteringUtil.FilteringTextTagsMap(FilteringTextTagGroupMap, FilteringTextTagMap);
            
        // This set reads its own response keys and shares no map with the set above, so the two
        // sets are built independently of each other.
        FilteringTextTagGroupMapForEventBgms =
            FilteringUtil.FilteringTextTagGroupMap(
                dictionary.ConvertToEntityList<FilteringTextTagGroup>(ValueKey.FilteringTextTagGroupsForEventBgms));
        FilteringTextTagMapForEventBgms =
            FilteringUtil.FilteringTextTagMap(
                dictionary.ConvertToEntityList<FilteringTextTag>(ValueKey.FilteringTextTagsForEventBgms));
        FilteringTextTagsMapForEventBgms =
            FilteringUtil.FilteringTextTagsMap(FilteringTextTagGroupMapForEventBgms, FilteringTextTagMapForEventBgms);
    }
}
