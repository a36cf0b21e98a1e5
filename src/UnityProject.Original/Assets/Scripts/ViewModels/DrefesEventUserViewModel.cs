/*
 * Adds formatted score details to the DrefesEvent user view as its after-bind hook: point, rank
 * and matching score with number formatting, a lazily loaded leader card icon, and the next bonus.
 * The next bonus is bound into a nested ContentViewModel that shares the same asset dictionary.
 */
using UnityEngine;
using GameKit;

public class DrefesEventUserViewModel : DrefesEventUserViewModelBase
{
    [SerializeField]
    private UILabel point;
    [SerializeField]
    private UILabel rank;
    [SerializeField]
    private UILabel matchingScore;
    [SerializeField]
    private UITexture leaderCardIcon;

    [SerializeField]
    private UILabel nextBonusPoint;
    [SerializeField]
    private ContentViewModel nextBonus;

    /*
     *  INTIALIZATION
     */
    protected override void AfterBindEntityToView()
    {
        UIUtil.TrySetText(point, TextUtil.NumberFormat(entity.Point));
        UIUtil.TrySetText(rank, TextUtil.NumberFormat(entity.Rank));
        UIUtil.TrySetText(matchingScore, TextUtil.NumberFormat(entity.MatchingScore));

        // The leader icon is the first card of the unit, so it is skipped when there is no unit or
        // the unit holds no cards.
        if (entity.Unit != null && entity.Unit.UserCards.Count > 0)
        {
            UIUtil.TrySetTextureLazy(leaderCardIcon, assetDictionary, entity.Unit.UserCards[0].IconAssetCode);
        }

        // With no next bonus the label shows "-" and the nested content view is left as it was.
        if (Entity.NextBonus == null)
        {
            UIUtil.TrySetText(nextBonusPoint, "-");
        }
        else
        {
            UIUtil.TrySetText(nextBonusPoint, TextUtil.NumberFormat(Entity.NextBonusPoint));
            // The nested view must be assigned whenever a next bonus exists, since it is called
            // directly.
            nextBonus.BindEntityToView(assetDictionary, Entity.NextBonus.Content);
        }
    }
}
