/*
 * Unpacks the birthday cake room response: the birthday, the cakes, per-cake heart and makability
 * entities, a cap on makable cakes, featured celebrations, the user's birthday state and
 * background, BGM and material settings. The only derived data is the cake map, which indexes the
 * cake list by Id. The heart-count and makability data stay in their own entities, read from
 * separate keys, and every other property is a direct read of one key.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class CharacterBirthdayCakeRoomResponse : ServerResponse
{
    public CharacterBirthday CharacterBirthday { get; private set; }

    public Dictionary<int, CharacterBirthdayCake> CharacterBirthdayCakeMap { get; private set; }

    public IntIntMapEntity CakeIdHeartCountMap { get; private set; }

    public IntBoolMapEntity CakeIdIsMakableMap { get; private set; }

    public int MaxMakableCakeCount { get; private set; }

    public List<CharacterBirthdayCelebration> PickupCharacterBirthdayCelebrations { get; private set; }
    
    public UserCharacterBirthday UserCharacterBirthday { get; private set; }

    public string BackgroundAssetCode { get; private set; }

    public string BgmAssetCode { get; private set; }

    public string MaterialGroupKey { get; private set; }
    public List<int> DisplayMaterialTypeIds { get; private set; }

    class ValueKey
    {
        public static readonly string CharacterBirthday = "character_birthday";
        public static readonly string CharacterBirthdayCakes = "character_birthday_cakes";
        public static readonly string CakeIdHeartCountMap = "cake_id_heart_count_map";
        public static readonly string CakeIdIsMakableMap = "cake_id_is_makable_map";
        public static readonly string MaxMakableCakeCount = "max_makable_cake_count";
        public static readonly string PickupCharacterBirthdayCelebrations = "pickup_character_birthday_celebrations";
        public static readonly string UserCharacterBirthday = "user_character_birthday";
        public static readonly string BackgroundAssetCode = "background_asset_code";
        public static readonly string BgmAssetCode = "bgm_asset_code";
        public static readonly string MaterialGroupKey = "material_group_key";
        public static readonly string DisplayMaterialTypeIds = "display_material_type_ids";
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        CharacterBirthday = dictionary.ConvertToEntity<CharacterBirthday>(ValueKey.CharacterBirthday);

        // The map is created before the null check, so it is never null. A null cake list leaves
        // it empty, while cakes with Ids 1, 2 and 3 give three entries keyed 1, 2 and 3.
        CharacterBirthdayCakeMap = new Dictionary<int, CharacterBirthdayCake>();
		List<CharacterBirthdayCake> characterBirthdayCakes = dictionary.ConvertToEntityList<CharacterBirthdayCake>(ValueKey.CharacterBirthdayCakes);
        if (characterBirthdayCakes != null)
        {
            foreach (CharacterBirthdayCake characterBirthdayCake in characterBirthdayCakes)
            {
                // Add throws if two cakes share an Id, so the response must not repeat a cake.
                CharacterBirthdayCakeMap.Add(characterBirthdayCake.Id, characterBirthdayCake);
            }
        }
        // These entities are read independently of the cake list, and nothing here checks that
        // their ids match the keys of CharacterBirthdayCakeMap.
        CakeIdHeartCountMap = dictionary.ConvertToEntity<IntIntMapEntity>(ValueKey.CakeIdHeartCountMap);
        CakeIdIsMakableMap = dictionary.ConvertToEntity<IntBoolMapEntity>(ValueKey.CakeIdIsMakableMap);
        MaxMakableCakeCount = dictionary.Value<int>(ValueKey.MaxMakableCakeCount);
        PickupCharacterBirthdayCelebrations = dictionary.ConvertToEntityList<CharacterBirthdayCelebration>(ValueKey.PickupCharacterBirthdayCelebrations);
        UserCharacterBirthday = dictionary.ConvertToEntity<UserCharacterBirthday>(ValueKey.UserCharacterBirthday);
        BackgroundAssetCode = dictionary.Value<string>(ValueKey.BackgroundAssetCode);
        BgmAssetCode = dictionary.Value<string>(ValueKey.BgmAssetCode);
        MaterialGroupKey = dictionary.Value<string>(ValueKey.MaterialGroupKey);
        DisplayMaterialTypeIds = dictionary.List<int>(ValueKey.DisplayMaterialTypeIds);
    }
}
