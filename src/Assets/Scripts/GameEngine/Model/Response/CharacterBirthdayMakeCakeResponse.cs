/*
 * Unpacks the result of making a birthday cake. It holds the birthday and user birthday state, a
 * result type, the result story and story action, the user's character love and card, a
 * celebration story id, featured celebrations, makability flags and a titled present list. All
 * values are read once in AfterInitialize. Most setters are public, so callers can overwrite
 * values afterwards, while CakeIdIsMakableMap stays privately set.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class CharacterBirthdayMakeCakeResponse : ServerResponse
{
    public CharacterBirthday CharacterBirthday { get; set; }

    public UserCharacterBirthday UserCharacterBirthday { get; set; }

    public int ResultTypeId { get; set; }
    /// <summary>
    /// Cast from ResultTypeId on every read rather than stored. C# enum casts do not validate, so
    /// an id of 7 with no matching member still yields (ResultType)7 instead of failing.
    /// </summary>
    public QuestEventResult.ResultType ResultType { get { return (QuestEventResult.ResultType)ResultTypeId; } }

    public Story ResultStory { get; set; }
    public QuestStoryAction StoryAction { get; set; }

    public UserCharacterLove UserCharacterLove { get; set; }
    public UserCard UserCard { get; set; }
    /// <summary>
    /// Read as a plain int from "celebration_story_id", apart from ResultStory, which is a full
    /// Story entity.
    /// </summary>
    public int CelebrationStoryId { get; set; }

    public List<CharacterBirthdayCelebration> PickupCharacterBirthdayCelebrations { get; set; }
    public IntBoolMapEntity CakeIdIsMakableMap { get; private set; }

    public string PresentListTitle { get; set; }
    public List<Present> Presents { get; set; }

    class ValueKey
    {
        public static readonly string CharacterBirthday = "character_birthday";
        public static readonly string UserCharacterBirthday = "user_character_birthday";
        public static readonly string ResultTypeId = "result_type_id";
        public static readonly string ResultStory = "result_story";
        public static readonly string StoryAction = "story_action";
        public static readonly string UserCharacterLove = "user_character_love";
        public static readonly string UserCard = "user_card";
        public static readonly string CelebrationStoryId = "celebration_story_id";
        public static readonly string PickupCharacterBirthdayCelebrations = "pickup_character_birthday_celebrations";
        public static readonly string CakeIdIsMakableMap = "cake_id_is_makable_map";
        public static readonly string PresentListTitle = "present_list_title";
        public static readonly string Presents = "presents";
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        CharacterBirthday = dictionary.ConvertToEntity<CharacterBirthday>(ValueKey.CharacterBirthday);
        UserCharacterBirthday = dictionary.ConvertToEntity<UserCharacterBirthday>(ValueKey.UserCharacterBirthday);
        ResultTypeId = dictionary.Value<int>(ValueKey.ResultTypeId);
        ResultStory = dictionary.ConvertToEntity<Story>(ValueKey.ResultStory);
        StoryAction = dictionary.ConvertToEntity<QuestStoryAction>(ValueKey.StoryAction);
        UserCharacterLove = dictionary.ConvertToEntity<UserCharacterLove>(ValueKey.UserCharacterLove);
        UserCard = dictionary.ConvertToEntity<UserCard>(ValueKey.UserCard);
        CelebrationStoryId = dictionary.Value<int>(ValueKey.CelebrationStoryId);
        PickupCharacterBirthdayCelebrations = dictionary.ConvertToEntityList<CharacterBirthdayCelebration>(ValueKey.PickupCharacterBirthdayCelebrations);
        CakeIdIsMakableMap = dictionary.ConvertToEntity<IntBoolMapEntity>(ValueKey.CakeIdIsMakableMap);
        PresentListTitle = dictionary.Value<string>(ValueKey.PresentListTitle);
        Presents = dictionary.ConvertToEntityList<Present>(ValueKey.Presents);
    }
}
