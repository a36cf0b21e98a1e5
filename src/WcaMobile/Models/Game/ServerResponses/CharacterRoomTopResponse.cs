/*
 * Unpacks the character room top screen: the character, room, current costume, all costumes and
 * the user's owned costumes. It also reads the background time type, BGM, voices and filtering tag
 * maps. AfterInitialize pairs each costume with the matching UserCostume by costume id. While
 * doing so it collects icon codes for every costume, plus full costume codes for all but the
 * costume currently worn. The tag groups and tags are turned into lookup maps through
 * FilteringUtil, in dependency order.
 */
using System.Collections.Generic;
using System.Collections;

public class CharacterRoomTopResponse : ServerResponse
{
    public Character Character { get; private set; }

    public UserCharacterRoom UserCharacterRoom { get; private set; }

    public Costume Costume { get; private set; }

    public List<Costume> Costumes { get; private set; }

    public List<UserCostume> UserCostumes { get; private set; }

    public Background Background { get; private set; }

    public Background.TimeType BackgroundTimeType { get; private set; }

    public Bgm Bgm { get; set; }

    public List<Voice> Voices { get; private set; }

    public List<FilteringOption> FilteringOptions { get; private set; }

    /// <summary>
    /// Holds one entry per costume in Costumes. The value is the matching UserCostume, or null when
    /// the user has none for that costume.
    /// </summary>
    public Dictionary<Costume, UserCostume> UserCostumeMap;

    public Dictionary<int, FilteringTextTagGroup> FilteringTextTagGroupMap { get; private set; }

    public Dictionary<int, FilteringTextTag> FilteringTextTagMap { get; private set; }

    public Dictionary<int, Dictionary<int, FilteringTextTag>> FilteringTextTagsMap { get; private set; }

    protected override void AfterInitialize ( IDictionary dictionary ) {
        Character = dictionary.ConvertToEntity<Character> (ValueKey.Character);
        UserCharacterRoom = dictionary.ConvertToEntity<UserCharacterRoom> (ValueKey.CharacterRoom);
        Costume = dictionary.ConvertToEntity<Costume> (ValueKey.Costume);
        Costumes = dictionary.ConvertToEntityList<Costume> (ValueKey.Costumes);
        UserCostumes = dictionary.ConvertToEntityList<UserCostume> (ValueKey.UserCostumes);
        Background = dictionary.ConvertToEntity<Background> (ValueKey.Background);
        // Keeps DefaultTimeType unless the room's BackgroundTimeTypeId is in SubTimeTypeIds, in
        // which case that id is cast to TimeType.
        BackgroundTimeType = Background.DefaultTimeType;
        if (Background.SubTimeTypeIds.Contains (UserCharacterRoom.BackgroundTimeTypeId)) {
            BackgroundTimeType = (Background.TimeType)UserCharacterRoom.BackgroundTimeTypeId;
        }
        Bgm = dictionary.ConvertToEntity<Bgm> (ValueKey.Bgm);
        UserCostumeMap = new Dictionary<Costume, UserCostume> ();

        List<string> assetCodes = new List<string> ();
        Costumes.ForEach (delegate ( Costume _costume ) {
            // List.Find returns the first match by CostumeId, or null if there is none.
            // Dictionary.Add throws if the same Costume object appears twice in Costumes.
            UserCostume _userCostume = UserCostumes.Find (delegate ( UserCostume _users ) {
                return _users.CostumeId == _costume.Id;
            });
            UserCostumeMap.Add (_costume, _userCostume);

            assetCodes.Add (_costume.IconAssetCode);
            // The worn costume adds only its icon code. With Costumes ids 1, 2, 3 and current
            // costume 2, the result is icon1, costume1, icon2, icon3, costume3.
            if (_costume.Id != Costume.Id) {
                assetCodes.Add (_costume.CostumeAssetCode);
            }
        });
        LazyAssetCodes = assetCodes;
        Voices = dictionary.ConvertToEntityList<Voice> (ValueKey.Voices);

        // The group and tag maps are built first, because FilteringTextTagsMap is derived from
        // both of them.
        List<FilteringTextTagGroup> wordTags = dictionary.ConvertToEntityList<FilteringTextTagGroup> (ValueKey.FilteringTextTagGroups);
        List<FilteringTextTag> filteringTags = dictionary.ConvertToEntityList<FilteringTextTag> (ValueKey.FilteringTextTags);
        FilteringTextTagGroupMap = FilteringUtil.FilteringTextTagGroupMap (wordTags);
        FilteringTextTagMap = FilteringUtil.FilteringTextTagMap (filteringTags);
        FilteringTextTagsMap = FilteringUtil.FilteringTextTagsMap (FilteringTextTagGroupMap, FilteringTextTagMap);
    }

    private class ValueKey {
        public static readonly string Character = "character";
        public static readonly string CharacterRoom = "character_room";
        public static readonly string Costume = "costume";
        public static readonly string Costumes = "costumes";
        public static readonly string UserCostumes = "user_costumes";
        public static readonly string Background = "background";
        public static readonly string Bgm = "bgm";
        public static readonly string Voices = "voices";
        public static readonly string FilteringTextTagGroups = "filtering_text_tag_groups";
        public static readonly string FilteringTextTags = "filtering_text_tags";
    }
}
