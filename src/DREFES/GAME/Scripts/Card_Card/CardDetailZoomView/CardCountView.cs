/*
 * Shows a card count on the label as "count/max", where max is the current user's MaxCardsCount
 * from the shared UserService.
 */
using GameKit;
using UnityEngine;

public class CardCountView : MonoBehaviour
{
    #region Properties
    [SerializeField]
    private UILabel cardCountLabel;
    #endregion

    #region Initialize

    /// <summary>
    /// 所持数表示を更新する
    /// </summary>
    public void SetCount(int count)
    {
        if (cardCountLabel == null) {
            return;
        }
        cardCountLabel.text = string.Format("{0}/{1}", count, Service<UserService>.SharedInstance.User.MaxCardsCount);
    }
    #endregion
}
