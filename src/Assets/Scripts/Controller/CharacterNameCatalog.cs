/*
 * Looks up character names by numeric ID in a preloaded CharacterNameStore asset, which has
 * separate tables for full, first, kana and English names. Load must run after the preload asset
 * is available. Until it finds the asset, every getter returns null.
 */
using GameKit;
using UnityEngine;

/// <summary>
/// キャラクター名のカタログを提供する
/// </summary>
public class CharacterNameCatalog : SingletonInstance<CharacterNameCatalog>
{
    /// <summary>キャラクター名のストアデータ</summary>
    private CharacterNameStore nameStore;

    public void Load()
    {
        var asset = Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.CharacterNameStore);
        // If the asset is missing, any store loaded earlier stays in place.
        if (asset != null) {
            nameStore = asset.GetMainAsset<CharacterNameStore>();
        }
    }

    public string GetName(int characterId)
    {
        if (nameStore == null) {
            return null;
        }

        // An ID at or past the table's count returns null instead of being looked up. For example,
        // with a count of 10, ID 10 gives null and ID 9 is looked up.
        if (nameStore.nameDictionary.Count <= characterId) {
            return null;
        }

        return nameStore.nameDictionary[characterId];
    }

    public string GetFirstName(int characterId)
    {
        if (nameStore == null) {
            return null;
        }

        if (nameStore.firstNameDictionary.Count <= characterId) {
            return null;
        }

        return nameStore.firstNameDictionary[characterId];
    }

    public string GetKanaName(int characterId)
    {
        if (nameStore == null) {
            return null;
        }

        if (nameStore.kanaNameDictionary.Count <= characterId) {
            return null;
        }

        return nameStore.kanaNameDictionary[characterId];
    }

    public string GetEnglishName(int characterId)
    {
        if (nameStore == null) {
            return null;
        }

        if (nameStore.englishNameDictionary.Count <= characterId) {
            return null;
        }

        return nameStore.englishNameDictionary[characterId];
    }
}
