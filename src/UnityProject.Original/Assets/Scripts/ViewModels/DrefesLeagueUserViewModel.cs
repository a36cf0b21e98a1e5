/*
 * Completes the DrefesLeague user view after the base binding. It shows the points, the maximum
 * with a localized suffix, a progress gauge of points against that maximum, the leader card icon
 * and the league rank icon.
 */
using UnityEngine;
using System.Collections.Generic;
using GameKit;
using System.Runtime.CompilerServices;

public class DrefesLeagueUserViewModel : DrefesLeagueUserViewModelBase
{
    [SerializeField]
    private UILabel maxPoint;
    [SerializeField]
    private UILabel point;
    [SerializeField]
    private UISlider pointGauge;
    [SerializeField]
    private UITexture leaderCardIcon;
    [SerializeField]
    private UITexture leagueRankIcon;

    /*
     *  INITIALIZATION
     */
    protected override void AfterBindEntityToView()
    {
        UIUtil.TrySetText(maxPoint, entity.MaxPoint.ToString() + AppLocalization.Dictionary.DrefesLeaguePointSuffix);
        UIUtil.TrySetText(point, entity.Point.ToString());

        // Guarded so a maximum of zero never reaches the division; the gauge then keeps its
        // previous value.
        if (pointGauge != null && entity.MaxPoint > 0)
        {
            // For example 250 points out of 1000 gives 0.25.
            pointGauge.value = (float)entity.Point / (float)entity.MaxPoint;
        }

        // The leader icon comes from the first card in the unit, so an empty or missing unit
        // leaves it untouched.
        if (entity.Unit != null && entity.Unit.UserCards.Count > 0)
        {
            UIUtil.TrySetTextureLazy(leaderCardIcon, assetDictionary, entity.Unit.UserCards[0].IconAssetCode);
        }

        // A rank of zero or less leaves the icon unset; otherwise the texture comes from the
        // entity itself, not from the asset dictionary.
        if (entity.LeagueRank > 0)
        {
            UIUtil.TrySetTexture(leagueRankIcon, entity.LoadLeagueRankIconTexture());
        }
    }
}
