/*
 * Loads a unit, its user cards and a lesson-skill lookup keyed by string, then derives the lazy
 * asset codes for those cards. LazyAssetCodeKeys has a public setter and is read inside
 * AfterInitialize, so it must be assigned before initialization runs. If it is not set, the codes
 * come out as an empty list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class QuestUnitIndexResponse : ServerResponse
{
    public Unit Unit { get; set; }
	public List<UserCard> UserCards { get; set; }
	public Dictionary<string, LessonSkill> LessonSkills { get; set; }	
	public IEnumerable<string> LazyAssetCodeKeys { get; set; }
	
    protected override void AfterInitialize(IDictionary dictionary)
    {
     	Unit = dictionary.ConvertToEntity<Unit>(ValueKey.Unit);
    	UserCards = dictionary.ConvertToEntityList<UserCard>(ValueKey.UserCards);
		LessonSkills = dictionary.ConvertToEntityDictionary<LessonSkill>(ValueKey.LessonSkills);
		if(LazyAssetCodeKeys == null) {
			this.LazyAssetCodes = new List<string>();
		}else {
			// SelectMany flattens each card's codes into one sequence. LINQ defers this work, so
			// GetLazyAssetCodes runs only when LazyAssetCodes is enumerated, and it sees UserCards
			// as they are at that time.
			this.LazyAssetCodes =UserCards.SelectMany(userCard => userCard.GetLazyAssetCodes(LazyAssetCodeKeys));
		}
		
    }
    
    private class ValueKey
    {
        public static readonly string Unit = "unit";
        public static readonly string UserCards = "user_cards";
		public static readonly string LessonSkills = "lesson_skills";	//キーはCard.LessonSkillId
    }
}
