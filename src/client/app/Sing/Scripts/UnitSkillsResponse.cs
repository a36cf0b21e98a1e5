/*
 * Turns a payload object keyed by character id strings into a map from each int character id to
 * that character's unit skill list. A missing object leaves CharacterIdUnitSkillsMap null.
 */
using System.Collections;
using System.Collections.Generic;

using GameKit;

public class UnitSkillsResponse : ServerResponse
{
	public Dictionary<int, List<UnitSkill>> CharacterIdUnitSkillsMap { get; private set; }

	protected override void AfterInitialize (IDictionary dictionary)
	{
		IDictionary characterIdUnitSkillsMapDictionary = 
			dictionary.Dictionary<IList> (ValueKey.CharacterIdUnitSkillsMap);

		if (characterIdUnitSkillsMapDictionary != null) {
			CharacterIdUnitSkillsMap = new Dictionary<int, List<UnitSkill>> ();
			foreach (var characterIdKey in characterIdUnitSkillsMapDictionary.Keys) {
				var unitSkills = 
					((IDictionary)characterIdUnitSkillsMapDictionary).ConvertToEntityList<UnitSkill>((string)characterIdKey);
				// Each key is parsed as an int, so "101" becomes 101, and a non-numeric key throws
				// FormatException.
				CharacterIdUnitSkillsMap.Add(int.Parse((string)characterIdKey), unitSkills);
			}
		}
	}

	class ValueKey
	{
		public static readonly string CharacterIdUnitSkillsMap = "character_id_unit_skills_map";
	}
}
