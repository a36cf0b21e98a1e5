/*
 * Unpacks the love index screen data: the character, love state, room, love bonuses, costume,
 * background, BGM and voices. It also picks the background time type from the room's saved id when
 * the background supports that id. Several properties have public setters, so callers may replace
 * them after parsing.
 */
using System.Collections.Generic;
using System.Collections;

public class CharacterLoveIndexResponse : ServerResponse
{
    public Character Character { get; set; }

    public UserCharacterLove UserCharacterLove { get; set; }

    public UserCharacterRoom CharacterRoom { get; private set; }

    public List<LoveBonus> LoveBonuses { get; set; }

    public Costume Costume { get; set; }

    public Background Background { get; set; }

    public Background.TimeType BackgroundTimeType { get; private set; }

    public Bgm Bgm { get; set; }

    public List<Voice> Voices { get; private set; }

    protected override void AfterInitialize ( IDictionary dictionary ) {
        Character = dictionary.ConvertToEntity<Character> (ValueKey.Character);
        UserCharacterLove = dictionary.ConvertToEntity<UserCharacterLove> (ValueKey.CharacterLove);
        CharacterRoom = dictionary.ConvertToEntity<UserCharacterRoom> (ValueKey.CharacterRoom);
        LoveBonuses = dictionary.ConvertToEntityList<LoveBonus> (ValueKey.LoveBonuses);
        Costume = dictionary.ConvertToEntity<Costume> (ValueKey.Costume);
        Background = dictionary.ConvertToEntity<Background> (ValueKey.Background);
        // Keeps DefaultTimeType unless the room's BackgroundTimeTypeId appears in the background's
        // SubTimeTypeIds. For example, {1, 4} with a room id of 4 gives (TimeType)4.
        BackgroundTimeType = Background.DefaultTimeType;
        if (Background.SubTimeTypeIds.Contains (CharacterRoom.BackgroundTimeTypeId)) {
            BackgroundTimeType = (Background.TimeType)CharacterRoom.BackgroundTimeTypeId;
        }
        Bgm = dictionary.ConvertToEntity<Bgm> (ValueKey.Bgm);
        Voices = dictionary.ConvertToEntityList<Voice> (ValueKey.Voices);
    }

    /// <summary>
    /// Holds the keys AfterInitialize reads each value from.
    /// </summary>
    private class ValueKey {
        public static readonly string Character = "character";
        public static readonly string CharacterLove = "character_love";
        public static readonly string CharacterRoom = "character_room";
        public static readonly string LoveBonuses = "love_bonuses";
        public static readonly string Costume = "costume";
        public static readonly string Background = "background";
        public static readonly string Bgm = "bgm";
        public static readonly string Voices = "voices";
    }
}
