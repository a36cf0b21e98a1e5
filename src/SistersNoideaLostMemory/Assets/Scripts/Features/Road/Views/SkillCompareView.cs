/*
 * Modal that compares a card's current skill with the skill a road node would give. It then places
 * itself offset from the given position and plays the open sound.
 */
using UnityEngine;

public class SkillCompareView : TweenView
{
    [SerializeField]
    UILabel currentSkillName;
    [SerializeField]
    UILabel currentSkillDesc;
    [SerializeField]
    UILabel afterSkillName;
    [SerializeField]
    UILabel afterSkillDesc;

    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Road/SkillCompareView"); } }

    public void Initialize(RoadNodeDetail detail, Vector3 localPosition) {
        // Lesson-skill nodes compare against the card's LessonSkill, and every other attribute
        // type uses DrefesSkill.
        if (detail.node.AttributeType == RoadNode.AttributeTypeEnum.LESSON_SKILL) {
            UIUtil.TrySetText(this.currentSkillName, string.Format(AppLocalization.Dictionary.RoadSkillCompareSkillName, detail.userCard.LessonSkill.Name));
            UIUtil.TrySetText(this.currentSkillDesc, detail.userCard.LessonSkill.Description);
        }
        else {
            UIUtil.TrySetText(this.currentSkillName, string.Format(AppLocalization.Dictionary.RoadSkillCompareSkillName, detail.userCard.DrefesSkill.Name));
            UIUtil.TrySetText(this.currentSkillDesc, detail.userCard.DrefesSkill.Description);
        }

        UIUtil.TrySetText(this.afterSkillName, string.Format(AppLocalization.Dictionary.RoadSkillCompareSkillName, detail.node.ContentName));
        UIUtil.TrySetText(this.afterSkillDesc, detail.node.ContentDescription);

        // Shifts the position by -33 on x and +138 on y. Vector3 is a struct, so only this
        // method's copy changes and the caller's value stays as it was.
        localPosition.x -= 33;
        localPosition.y += 138;
        this.transform.localPosition = localPosition;

        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Open);
    }
}
