/*
 * Fills the skill panel from a card: with a skill it shows the formatted skill title and its
 * description, otherwise a no-skill label and an empty description.
 */
using UnityEngine;

public class BattleSkillInfo : MonoBehaviour
{
    [SerializeField] UILabel skillName = null;
    [SerializeField] UILabel skillDescription = null;

    public void Initialize(UserCard userCard)
    {
        if (userCard.DrefesSkill != null)
        {
            skillName.SetText(string.Format(AppLocalization.Dictionary.DrefesSkillTitleFormat, userCard.DrefesSkill.Name));
            skillDescription.SetText(userCard.DrefesSkill.Description);
        }
        else
        {
            skillName.SetText(AppLocalization.Dictionary.CardNoLiveSkill);
            skillDescription.SetText(string.Empty);
        }
    }
}
