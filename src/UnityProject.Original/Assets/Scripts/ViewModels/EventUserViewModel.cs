/*
 * Adds the event user's rank, point, next-bonus point, next bonus content and user name as the
 * base class's after-bind hook. The bonus content is bound into a nested ContentViewModel with the
 * same asset dictionary.
 */
using UnityEngine;
using GameKit;

public class EventUserViewModel : EventUserViewModelBase
{
    [SerializeField]
    private UILabel rank;
    [SerializeField]
    private UILabel point;

    [SerializeField]
    private UILabel nextBonusPoint;
    [SerializeField]
    private ContentViewModel nextBonus;

    [SerializeField]
    private UILabel userName;

    /*
     *  INITIALIZATION
     */
    protected override void AfterBindEntityToView()
    {
        UIUtil.TrySetText(rank, TextUtil.NumberFormat(this.Entity.Rank));
        UIUtil.TrySetText(point, TextUtil.NumberFormat(this.Entity.Point));

        // Written even when there is no next bonus, unlike the bonus content below.
        UIUtil.TrySetText(nextBonusPoint, TextUtil.NumberFormat(this.Entity.NextBonusPoint));

        // With no next bonus the nested view keeps whatever it showed before.
        if (this.Entity.NextBonus != null)
        {
            nextBonus.BindEntityToView(this.assetDictionary, this.Entity.NextBonus.Content);
        }

        // A missing user leaves the name label unchanged.
        if (this.Entity.User != null)
        {
            UIUtil.TrySetText(userName, this.Entity.User.Name);
        }
    }
}
