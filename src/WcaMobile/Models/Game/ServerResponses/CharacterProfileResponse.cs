/*
 * Unpacks a character profile: the character, its unit, the unit's member ids and the character
 * groups. It also indexes the CharacterForList entries read under "characters_for_list" by Id in
 * CharacterMapForList.
 */
using System.Collections.Generic;
using System.Collections;
using GameKit;

public class CharacterProfileResponse : ServerResponse
{
    public Character Character { get; private set; }

    public Dictionary<int, CharacterForList> CharacterMapForList { get; private set; }

    public Unit Unit { get; private set; }

    public List<int> UnitCharacterIds { get; private set; }

    public List<CharacterGroup> CharacterGroups { get; private set; }

    protected override void AfterInitialize ( IDictionary dictionary ) {
        Character = dictionary.ConvertToEntity<Character> (ValueKey.Character);
        CharacterMapForList = new Dictionary<int, CharacterForList> ();
        Unit = dictionary.ConvertToEntity<Unit> (ValueKey.Unit);
        // Kept as raw ints; no link to CharacterMapForList is made here.
        UnitCharacterIds = dictionary.List<int> (ValueKey.UnitCharacterIds);
        CharacterGroups = dictionary.ConvertToEntityList<CharacterGroup> (ValueKey.CharacterGroups);

        List<CharacterForList> characterForLists = dictionary.ConvertToEntityList<CharacterForList> (ValueKey.CharactersForList);
        // Dictionary.Add throws ArgumentException on a repeated Id, so each character must appear
        // once in the list.
        foreach (var characterForList in characterForLists) {
            CharacterMapForList.Add (characterForList.Id, characterForList);
        }
    }

    private class ValueKey {
        public static readonly string Character = "character";
        public static readonly string CharactersForList = "characters_for_list";
        public static readonly string Unit = "unit";
        public static readonly string UnitCharacterIds = "unit_character_ids";
        public static readonly string CharacterGroups = "character_groups";
    }
}
