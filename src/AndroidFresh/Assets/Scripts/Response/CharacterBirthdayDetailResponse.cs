/*
 * Parses a character-birthday detail reply. AfterInitialize converts the birthday, topic and quest
 * entries to entities, and reads the present point as an int and the first-access flag as a bool.
 * Every property has a private setter, so the values are set only there and are readable only
 * after it has run.
 */
using GameKit;
using System.Collections;

public class CharacterBirthdayDetailResponse : ServerResponse
{
    public CharacterBirthdayDetailResponse()
    {

    }

    public CharacterBirthday CharacterBirthday
    {
        get;
        private set;
    }

    public Topic Topic
    {
        get;
        private set;
    }

    public int CharacterBirthdayPresentPoint
    {
        get;
        private set;
    }

    public Quest Quest
    {
        get;
        private set;
    }

    public bool FirstAccess
    {
        get;
        private set;
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        CharacterBirthday = dictionary.ConvertToEntity<CharacterBirthday>(ValueKey.CharacterBirthday);
        Topic = dictionary.ConvertToEntity<Topic>(ValueKey.Topic);
        CharacterBirthdayPresentPoint = dictionary.Value<int>(ValueKey.CharacterBirthdayPresentPoint);
        Quest = dictionary.ConvertToEntity<Quest>(ValueKey.Quest);
        FirstAccess = dictionary.Value<bool>(ValueKey.FirstAccess);
    }

    /// <summary>
    /// JSON keys for the reply, one per property, in snake_case.
    /// </summary>
    private class ValueKey
    {
        public static readonly string CharacterBirthday = "character_birthday";
        public static readonly string Topic = "topic";
        public static readonly string CharacterBirthdayPresentPoint = "character_birthday_present_point";
        public static readonly string Quest = "quest";
        public static readonly string FirstAccess = "first_access";
    }
}
