/*
 * Extends the base unit list response: it attaches lesson skills to every card in the parsed units
 * and reads a map of card special effects.
 */
using System.Collections;
using System.Collections.Generic;

public class QuestUnitListResponse : BaseUnitListResponse
{	
	public Dictionary<string, LessonSkill> LessonSkills { get; set; }	
	public CardIdSpecialEffectsMap CardIdSpecialEffectsMap { get; private set; }
	
    protected override void AfterInitialize(IDictionary dictionary)
    {
    	// This call must come first, because the loop below reads this.Units, which this class
    	// never sets itself.
    	base.AfterInitialize(dictionary);
    	
		LessonSkills 			= dictionary.ConvertToEntityDictionary<LessonSkill>(ValueKey.LessonSkills);
		
		foreach (var unit in this.Units)
		{
			foreach (var userCard in unit.UserCards)
			{
				// Null card entries are skipped, so the lookup below never dereferences them.
				if (userCard == null) 
				{
					continue;
				}
				
				// Skill ids are matched as strings; for example, LessonSkillId 12 looks up "12". A
				// card whose id is not in the map keeps whatever LessonSkill it already had.
				if (LessonSkills.ContainsKey(userCard.LessonSkillId.ToString()))
				{
					userCard.LessonSkill = LessonSkills[userCard.LessonSkillId.ToString()];
				}
			}
		}
		
		CardIdSpecialEffectsMap = dictionary.ConvertToEntity<CardIdSpecialEffectsMap>(ValueKey.CardIdSpecialEffectsMap);
    }
    
    private class ValueKey
    {
		public static readonly string LessonSkills = "lesson_skills";
	    public static readonly string CardIdSpecialEffectsMap = "card_id_special_effects_map";
    }
}
