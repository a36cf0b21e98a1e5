/*
 * Unpacks a character birthday detail response into read-only properties. These are the birthday,
 * the user's birthday state, a topic, a quest, greeting data, material display settings, a BGM
 * asset code and a first-access flag. Each property maps to exactly one ValueKey entry and is
 * assigned once in AfterInitialize, with nothing derived or cross-checked. Adding a field
 * therefore means adding one key and one assignment.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class CharacterBirthday3rdDetailResponse : ServerResponse
{
    public CharacterBirthday CharacterBirthday { get; private set; }
    
    public UserCharacterBirthday UserCharacterBirthday { get; private set; }

    public Topic Topic { get; private set; }

    public Quest Quest { get; private set; }

    /// <summary>
    /// The greetable flag and the button asset code come from separate keys and are read
    /// independently; nothing here ties one to the other.
    /// </summary>
    public bool IsGreetable { get; private set; }
    public string GreetingButtonAssetCode { get; private set; }

    public string MaterialGroupKey { get; private set; }
    /// <summary>
    /// Read as a list of ints from "display_material_type_ids", separately from the group key read
    /// from "material_group_key".
    /// </summary>
    public List<int> DisplayMaterialTypeIds { get; private set; }

    public string BgmAssetCode { get; private set; }
    public bool FirstAccess { get; private set; }

    class ValueKey
    {
        public static readonly string CharacterBirthday = "character_birthday";
        public static readonly string UserCharacterBirthday = "user_character_birthday";
        public static readonly string Topic = "topic";
        public static readonly string Quest = "quest";
        public static readonly string IsGreetable = "greetable";
        public static readonly string GreetingButtonAssetCode = "greeting_button_asset_code";
        public static readonly string MaterialGroupKey = "material_group_key";
        public static readonly string DisplayMaterialTypeIds = "display_material_type_ids";
        public static readonly string BgmAssetCode = "bgm_asset_code";
        public static readonly string FirstAccess = "first_access";
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        CharacterBirthday = dictionary.ConvertToEntity<CharacterBirthday>(ValueKey.CharacterBirthday);
        UserCharacterBirthday = dictionary.ConvertToEntity<UserCharacterBirthday>(ValueKey.UserCharacterBirthday);
        Topic = dictionary.ConvertToEntity<Topic>(ValueKey.Topic);
        Quest = dictionary.ConvertToEntity<Quest>(ValueKey.Quest);
        IsGreetable = dictionary.Value<bool>(ValueKey.IsGreetable);
        GreetingButtonAssetCode = dictionary.Value<string>(ValueKey.GreetingButtonAssetCode);
        MaterialGroupKey = dictionary.Value<string>(ValueKey.MaterialGroupKey);
        DisplayMaterialTypeIds = dictionary.List<int>(ValueKey.DisplayMaterialTypeIds);
        BgmAssetCode = dictionary.Value<string>(ValueKey.BgmAssetCode);
        FirstAccess = dictionary.Value<bool>(ValueKey.FirstAccess);
    }
}
