/*
 * Unpacks the result of updating the room: a first and an optional second character, each with a
 * costume and voices, plus the first character's room, the background and the BGM. The background
 * time type is set only when a background is present. The room's saved time type overrides the
 * default only when that room exists and the id is one of the background's sub types. Each
 * character's values are then packed into a RoomCharacterHelper.Settings, with the second built
 * only for a present second character.
 */
using System.Collections.Generic;
using System.Collections;

public class CharacterRoomUpdateMyRoomResponse : ServerResponse
{
    public UserCharacterRoom FirstCharacterRoom { get; private set; }

    public Character FirstCharacter { get; private set; }

    public Costume FirstCharacterCostume { get; private set; }

    public List<Voice> FirstCharacterVoices { get; private set; }

    public Character SecondCharacter { get; private set; }

    public Costume SecondCharacterCostume { get; private set; }

    public List<Voice> SecondCharacterVoices { get; private set; }

    public Background Background { get; set; }

    public Background.TimeType BackgroundTimeType { get; private set; }

    public Bgm Bgm { get; set; }

    public RoomCharacterHelper.Settings FirstCharacterSettings { get; private set; }

    public RoomCharacterHelper.Settings SecondCharacterSettings { get; private set; }

    protected override void AfterInitialize ( IDictionary dictionary ) {
        FirstCharacterRoom = dictionary.ConvertToEntity<UserCharacterRoom> (ValueKey.FirstCharacterRoom);
        FirstCharacter = dictionary.ConvertToEntity<Character> (ValueKey.FirstCharacter);
        FirstCharacterCostume = dictionary.ConvertToEntity<Costume> (ValueKey.FirstCharacterCostume);
        FirstCharacterVoices = dictionary.ConvertToEntityList<Voice> (ValueKey.FirstCharacterVoices);

        SecondCharacter = dictionary.ConvertToEntity<Character> (ValueKey.SecondCharacter);
        SecondCharacterCostume = dictionary.ConvertToEntity<Costume> (ValueKey.SecondCharacterCostume);
        SecondCharacterVoices = dictionary.ConvertToEntityList<Voice> (ValueKey.SecondCharacterVoices);

        Background = dictionary.ConvertToEntity<Background> (ValueKey.Background);
        // Without a background, BackgroundTimeType keeps the enum's default value, because nothing
        // assigns it.
        if (Background != null) {
            BackgroundTimeType = Background.DefaultTimeType;
            // The room is null-checked here before its id is compared. For example, with
            // SubTimeTypeIds {3} and a room id of 3, the result is (TimeType)3.
            if (FirstCharacterRoom != null
                && Background.SubTimeTypeIds.Contains (FirstCharacterRoom.BackgroundTimeTypeId)) {
                BackgroundTimeType = (Background.TimeType)FirstCharacterRoom.BackgroundTimeTypeId;
            }
        }

        Bgm = dictionary.ConvertToEntity<Bgm> (ValueKey.Bgm);

        // The first Settings is always created, even when FirstCharacter or its costume or voices
        // are null.
        FirstCharacterSettings = new RoomCharacterHelper.Settings ();
        FirstCharacterSettings.Character = FirstCharacter;
        FirstCharacterSettings.Costume = FirstCharacterCostume;
        FirstCharacterSettings.Voices = FirstCharacterVoices;

        // SecondCharacterSettings stays null when there is no second character, so callers need to
        // check it before use.
        if (SecondCharacter != null) {
            SecondCharacterSettings = new RoomCharacterHelper.Settings ();
            SecondCharacterSettings.Character = SecondCharacter;
            SecondCharacterSettings.Costume = SecondCharacterCostume;
            SecondCharacterSettings.Voices = SecondCharacterVoices;
        }
    }

    private class ValueKey {
        public static readonly string FirstCharacterRoom = "first_character_room";
        public static readonly string FirstCharacter = "first_character";
        public static readonly string FirstCharacterCostume = "first_character_costume";
        public static readonly string FirstCharacterVoices = "first_character_voices";
        public static readonly string SecondCharacter = "second_character";
        public static readonly string SecondCharacterCostume = "second_character_costume";
        public static readonly string SecondCharacterVoices = "second_character_voices";
        public static readonly string Background = "background";
        public static readonly string Bgm = "bgm";
    }
}
