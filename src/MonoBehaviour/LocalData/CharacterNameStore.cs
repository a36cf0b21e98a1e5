using System.Collections.Generic;
using UnityEngine;

public class CharacterNameStore : ScriptableObject
{
    public List<string> nameDictionary;
    public List<string> firstNameDictionary;
    public List<string> kanaNameDictionary;
    public List<string> englishNameDictionary;
}
