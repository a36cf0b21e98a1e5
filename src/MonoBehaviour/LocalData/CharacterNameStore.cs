/*
 * Serialized asset holding four parallel name lists indexed directly by character ID. Each getter
 * goes through Get, which returns null when the list is missing or the ID is negative or past the
 * end, so ID 3 needs at least four entries in that list.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterNameStore : ScriptableObject
{
    public List<string> nameDictionary;
    public List<string> firstNameDictionary;
    public List<string> kanaNameDictionary;
    public List<string> englishNameDictionary;

    /// <summary>キャラクターIDで指定したアイドルの名前（なければ null）</summary>
    public string GetName(int characterId)
    {
        return Get(nameDictionary, characterId);
    }

    /// <summary>キャラクターIDで指定したアイドルの名字（なければ null）</summary>
    public string GetFirstName(int characterId)
    {
        return Get(firstNameDictionary, characterId);
    }

    /// <summary>キャラクターIDで指定したアイドルの仮名（なければ null）</summary>
    public string GetKanaName(int characterId)
    {
        return Get(kanaNameDictionary, characterId);
    }

    /// <summary>キャラクターIDで指定したアイドルの英名（なければ null）</summary>
    public string GetEnglishName(int characterId)
    {
        return Get(englishNameDictionary, characterId);
    }

    private static string Get(List<string> names, int characterId)
    {
        if (names == null || characterId < 0 || names.Count <= characterId)
        {
            return null;
        }
        return names[characterId];
    }
}
