/*
 * Attaches skill objects to user cards by looking up each card's skill ID, converted to a string,
 * in an ID-keyed dictionary.
 */
using System.Collections.Generic;

public class CardUtil
{
    /// <summary>
    /// Cardのlesson_skillにデータベースへ保存されていたLessonSkillをセット
    /// </summary>
    /// <param name="lessonSkills">IDをキーとしたLessonSkill</param>
    /// <param name="userCards">UserCards.</param>
    public static bool SetLessonSkill(Dictionary<string, LessonSkill> lessonSkills, List<UserCard> userCards)
    {
        // A null or empty dictionary returns false and leaves cards untouched; otherwise every
        // card's ID must be a key, or the indexer throws partway through, after earlier cards were
        // already updated.
        if (lessonSkills == null || lessonSkills.Count <= 0)
        {
            return false;
        }

        foreach (UserCard x in userCards)
        {
            // IDs are converted to strings because the keys are strings; for example, ID 12 looks
            // up "12".
            var skillId = (x.LessonSkillId).ToString();
            x.LessonSkill = lessonSkills[skillId];
        }
        return true;
    }

    /// <summary>
    /// Cardのdrefes_skillにデータベースへ保存されていたDrefesSkillをセット
    /// </summary>
    /// <param name="drefesSkills">IDをキーとしたDrefesSkill</param>
    /// <param name="userCards">UserCards.</param>
    public static bool SetDrefesSkill(Dictionary<string, DrefesSkill> drefesSkills, List<UserCard> userCards)
    {
        // Same rules as SetLessonSkill: a null or empty map returns false, and a missing ID
        // throws.
        if (drefesSkills == null || drefesSkills.Count <= 0)
        {
            return false;
        }
        foreach (UserCard x in userCards)
        {
            var skillId = (x.DrefesSkillId).ToString();
            x.DrefesSkill = drefesSkills[skillId];
        }
        return true;
    }
}
