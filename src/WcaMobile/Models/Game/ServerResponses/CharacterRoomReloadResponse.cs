/*
 * Unpacks a room reload: the main character with its costume and voices, the room, the background
 * with its chosen time type, and the BGM. It also reads an optional second character.
 * AfterInitialize then packs each character's character, costume and voices into a
 * RoomCharacterHelper.Settings. The second Settings is built only when a second character is
 * present.
 */
using System.Collections.Generic;
using System.Collections;

public class CharacterRoomReloadResponse : ServerResponse
{
    public Character Character { get; private set; }

    public UserCharacterRoom UserCharacterRoom { get; private set; }

    public Costume Costume { get; private set; }

    public Background Background { get; private set; }

    public Background.TimeType BackgroundTimeType { get; private set; }

    public Bgm Bgm { get; set; }

    public List<Voice> Voices { get; private set; }

    public Character SecondCharacter { get; private set; }

    public Costume SecondCharacterCostume { get; private set; }

    public List<Voice> SecondCharacterVoices { get; private set; }

    public RoomCharacterHelper.Settings FirstCharacterSettings { get; private set; }

    public RoomCharacterHelper.Settings SecondCharacterSettings { get; private set; }


    protected override void AfterInitialize ( IDictionary dictionary ) {
        Character = dictionary.ConvertToEntity<Character> (ValueKey.Character);
        UserCharacterRoom = dictionary.ConvertToEntity<UserCharacterRoom> (ValueKey.CharacterRoom);
        Costume = dictionary.ConvertToEntity<Costume> (ValueKey.Costume);
        Background = dictionary.ConvertToEntity<Background> (ValueKey.Background);
        // Falls back to DefaultTimeType unless the room's saved BackgroundTimeTypeId is listed in
        // SubTimeTypeIds. For example, {2} with an id of 2 gives (TimeType)2, and an id of 7 gives
        // the default.
        BackgroundTimeType = Background.DefaultTimeType;
        if (Background.SubTimeTypeIds.Contains (UserCharacterRoom.BackgroundTimeTypeId)) {
            BackgroundTimeType = (Background.TimeType)UserCharacterRoom.BackgroundTimeTypeId;
        }
        Bgm = dictionary.ConvertToEntity<Bgm> (ValueKey.Bgm);
        Voices = dictionary.ConvertToEntityList<Voice> (ValueKey.Voices);

        // These three values are read whether or not the response holds a second character; only
        // SecondCharacter is checked below.
        SecondCharacter = dictionary.ConvertToEntity<Character> (ValueKey.SecondCharacter);
        SecondCharacterCostume = dictionary.ConvertToEntity<Costume> (ValueKey.SecondCharacterCostume);
        SecondCharacterVoices = dictionary.ConvertToEntityList<Voice> (ValueKey.SecondCharacterVoices);

        // The first Settings is always created, even if its character, costume or voices came back
        // null.
        FirstCharacterSettings = new RoomCharacterHelper.Settings ();
        FirstCharacterSettings.Character = Character;
        FirstCharacterSettings.Costume = Costume;
        FirstCharacterSettings.Voices = Voices;

        // When the response has no second character, SecondCharacterSettings stays null, so
        // callers must test it before use.
        if (SecondCharacter != null) {
            SecondCharacterSettings = new RoomCharacterHelper.Settings ();
            SecondCharacterSettings.Character = SecondCharacter;
            SecondCharacterSettings.Costume = SecondCharacterCostume;
            SecondCharacterSettings.Voices = SecondCharacterVoices;
        }
    }
    private class ValueKey {
        public static readonly string Character = "character";
        public static readonly string CharacterRoom = "character_room";
        public static readonly string Costume = "costume";
        public static readonly string Background = "background";
        public static readonly string Bgm = "bgm";
        public static readonly string Voices = "voices";
        public static readonly string SecondCharacter = "second_character";
        public static readonly string SecondCharacterCostume = "second_character_costume";
        public static readonly string SecondCharacterVoices = "second_character_voices";
    }
}   
