/*
 * Writes a battle card's full name, its vocal, dance and perf values with unit skill applied, and
 * their sum as the total.
 */
using UnityEngine;

public class BattleCardInfo : MonoBehaviour
{
    [SerializeField]
    UILabel fullName;

    [SerializeField]
    UILabel totalPoint;

    [SerializeField]
    UILabel vocalPoint;

    [SerializeField]
    UILabel dancePoint;

    [SerializeField]
    UILabel perfPoint;

    public void Initialize(UserCard userCard)
    {
        fullName.text = userCard.FullName;
        // The total is summed before formatting, so 100, 200 and 300 give 600. Every label must be
        // assigned, since text is set directly.
        totalPoint.text = TextUtil.NumberFormat(userCard.DanceWithUnitSkill + userCard.VocalWithUnitSkill + userCard.PerfWithUnitSkill);
        vocalPoint.text = TextUtil.NumberFormat(userCard.VocalWithUnitSkill);
        dancePoint.text = TextUtil.NumberFormat(userCard.DanceWithUnitSkill);
        perfPoint.text = TextUtil.NumberFormat(userCard.PerfWithUnitSkill);
    }
}
