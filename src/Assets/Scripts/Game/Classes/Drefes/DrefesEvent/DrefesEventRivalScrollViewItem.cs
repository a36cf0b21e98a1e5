/*
 * A rival row. It binds the rival to the view model and shows one of three icons by comparing the
 * rival's matching score with the player's score scaled by the weak and strong rates. A tap passes
 * the bound entity to the stored callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DrefesEventRivalScrollViewItem : MonoBehaviour
{
    [SerializeField]
    private DrefesEventUserViewModel drefesUserViewModel;

    [SerializeField]
    private UITexture typeIconHigh;

    [SerializeField]
    private UITexture typeIconSame;

    [SerializeField]
    private UITexture typeIconLow;

    private Action<DrefesEventUser> onClickItem;

    public void Initialize(DrefesEventUser drefesEventUser, DrefesEventUser rivalDrefesEventUser, float strongUserMatchingScoreRate, float weakUserMatchingScoreRate, Dictionary<string, Asset> assetDictionary, Action<DrefesEventUser> onClickItem)
    {
        GameKit.UIUtil.TrySetActive(typeIconHigh, false);
        GameKit.UIUtil.TrySetActive(typeIconSame, false);
        GameKit.UIUtil.TrySetActive(typeIconLow, false);
        drefesUserViewModel.BindEntityToView(assetDictionary, rivalDrefesEventUser);
        this.onClickItem = onClickItem;
        // Worked example with a player score of 1000, weak rate 0.8 and strong rate 1.2: a rival
        // at 700 gets the low icon and 1000 gets the same icon. A rival at 1200 gets the high
        // icon, because the comparisons are strictly less-than.
        if ((float)rivalDrefesEventUser.MatchingScore < (float)drefesEventUser.MatchingScore * weakUserMatchingScoreRate)
        {
            GameKit.UIUtil.TrySetActive(typeIconLow, true);
        }
        else if ((float)rivalDrefesEventUser.MatchingScore < (float)drefesEventUser.MatchingScore * strongUserMatchingScoreRate)
        {
            GameKit.UIUtil.TrySetActive(typeIconSame, true);
        }
        else
        {
            GameKit.UIUtil.TrySetActive(typeIconHigh, true);
        }
    }

    public void OnClickItem()
    {
        if (onClickItem != null)
        {
            onClickItem(drefesUserViewModel.Entity);
        }
    }
}
