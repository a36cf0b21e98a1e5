/*
 * Unpacks a character detail response into typed entities: the character, its love and room state,
 * notice data, costume, background, BGM, voices and love bonuses. AfterInitialize reads every
 * value from the dictionary using the keys in ValueKey. It derives the background time to show
 * from the room's stored time type. It also re-indexes a list of CharacterForList entries by Id so
 * callers can look them up directly.
 */
using System.Collections.Generic;
using System.Collections;

public class CharacterDetailResponse : ServerResponse
{
    public Character Character { get; private set; }

    public UserCharacterLove UserCharacterLove { get; private set; }

    public UserCharacterRoom CharacterRoom { get; private set; }

    public UserCharacterNotice CharacterNotice { get; private set; }

    public Dictionary<int, CharacterForList> CharacterMapForList { get; private set; }

    public Costume Costume { get; private set; }

    public Background Background { get; private set; }

    public Background.TimeType BackgroundTimeType { get; private set; }

    public Bgm Bgm { get; private set; }

    public List<Voice> Voices { get; private set; }

    public List<LoveBonus> LoveBonuses { get; private set; }

    protected override void AfterInitialize ( IDictionary dictionary ) {
        Character = dictionary.ConvertToEntity<Character> (ValueKey.Character);
        UserCharacterLove = dictionary.ConvertToEntity<UserCharacterLove> (ValueKey.CharacterLove);
        CharacterRoom = dictionary.ConvertToEntity<UserCharacterRoom> (ValueKey.CharacterRoom);
        CharacterNotice = dictionary.ConvertToEntity<UserCharacterNotice> (ValueKey.CharacterNotice);
        // The map is created empty here and filled only at the end of the method, after the
        // characters list has been read.
        CharacterMapForList = new Dictionary<int, CharacterForList> ();
        Costume = dictionary.ConvertToEntity<Costume> (ValueKey.Costume);
        Background = dictionary.ConvertToEntity<Background> (ValueKey.Background);
        // Uses the background's default time unless the room's saved time type id is one of that
        // background's sub time types. For example, SubTimeTypeIds {2, 3} with a room id of 3
        // gives (TimeType)3, while a room id of 5 keeps DefaultTimeType.
        BackgroundTimeType = Background.DefaultTimeType;
        if (Background.SubTimeTypeIds.Contains (CharacterRoom.BackgroundTimeTypeId)) {
            BackgroundTimeType = (Background.TimeType)CharacterRoom.BackgroundTimeTypeId;
        }
        Bgm = dictionary.ConvertToEntity<Bgm> (ValueKey.Bgm);
        Voices = dictionary.ConvertToEntityList<Voice> (ValueKey.Voices);
        LoveBonuses = dictionary.ConvertToEntityList<LoveBonus> (ValueKey.LoveBonuses);

        List<CharacterForList> characterForLists = dictionary.ConvertToEntityList<CharacterForList> (ValueKey.Characters);
        // Dictionary.Add throws ArgumentException if two entries share an Id, so the response must
        // list each character once.
        foreach (var characterForList in characterForLists) {
            CharacterMapForList.Add (characterForList.Id, characterForList);
        }
    }

    /// <summary>
    /// Holds the dictionary keys that AfterInitialize reads each entity or list from.
    /// </summary>
    private class ValueKey {
        public static readonly string Character = "character";
        public static readonly string CharacterLove = "character_love";
        public static readonly string CharacterRoom = "character_room";
        public static readonly string CharacterNotice = "character_notice";
        public static readonly string Characters = "characters";
        public static readonly string Costume = "costume";
        public static readonly string Background = "background";
        public static readonly string Bgm = "bgm";
        public static readonly string Voices = "voices";
        public static readonly string LoveBonuses = "love_bonuses";
    }
}
