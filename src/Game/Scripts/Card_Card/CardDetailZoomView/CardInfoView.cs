/*
 * Initializes a card info panel by handing the UserCard to its view model and to the title header
 * that shows its name and idol type icon.
 */
using UnityEngine;
using GameKit;

public class CardInfoView : TweenView
{
	[SerializeField]
	private CardViewModel cardViewModel;
	[SerializeField]
	private CardDetailTitle cardDetailTitle;

    #region Properties

    public static GameObject Prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/Card/CardInfoView");
        }
    }
    #endregion
    #region Initialize

    /// <summary>
    /// 初期化
    /// </summary>
    public void Initialize(UserCard userCard)
    {
        this.cardViewModel.UserCard = userCard;
        this.cardDetailTitle.UpdateView(userCard);
    }
	#endregion
}
