/*
 * Binds a card to its view model and shows a single formatted point value; the public Point and
 * Comment objects are not touched here.
 */
using UnityEngine;

public class LiveAppealWithoutSkillTextView : PlainView {
    public GameObject Point;
    public GameObject Comment;
    [SerializeField] private CardViewModel cardViewModel;
    [SerializeField] private UILabel pointLabel;

    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Live/LiveAppealWithoutSkillTextView"); } }

    public void Initialize(UserCard userCard, int point)
    {
        this.cardViewModel.UserCard = userCard;
        this.pointLabel.TrySetText( TextUtil.NumberFormat( point ) );
    }
}
