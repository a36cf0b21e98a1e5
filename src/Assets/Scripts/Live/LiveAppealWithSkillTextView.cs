/*
 * Shows one card's appeal result along with a skill. The card and the skill are bound to their
 * view models, and two point totals are number-formatted into labels. Initialize does not touch
 * the public GameObject fields.
 */
using UnityEngine;

public class LiveAppealWithSkillTextView : PlainView {
    public GameObject Name;
    public GameObject Description;
    public GameObject Point;
    public GameObject PointWithAllSkills;
    public GameObject Comment;
    [SerializeField] private CardViewModel cardViewModel;
    [SerializeField] private DrefesSkillViewModel drefesSkillViewModel;
    [SerializeField] private UILabel pointLabel;
    [SerializeField] private UILabel pointWithAllSkillsLabel;

    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Live/LiveAppealWithSkillTextView"); } }

    public void Initialize(UserCard userCard, DrefesSkill drefesSkill, int point, int pointWithAllSkills)
    {
        this.cardViewModel.UserCard = userCard;
        this.drefesSkillViewModel.BindEntityToView(drefesSkill);
        // Both totals go through the same number formatting, and TrySetText is used for each
        // label.
        this.pointLabel.TrySetText( TextUtil.NumberFormat( point ) );
        this.pointWithAllSkillsLabel.TrySetText( TextUtil.NumberFormat( pointWithAllSkills ) );
    }
}
