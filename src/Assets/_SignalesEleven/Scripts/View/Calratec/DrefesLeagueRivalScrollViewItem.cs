/*
 * Shows one rival user in a scroll list and reports that user back when clicked. Initialize binds
 * the user to the view model and stores the callback. OnClickItem returns the view model's Entity,
 * or does nothing if no callback was given.
 */
using GameKit;
using UnityEngine;
using System;
using System.Collections.Generic;

public class DrefesLeagueRivalScrollViewItem : MonoBehaviour {

    [SerializeField]
    private DrefesLeagueUserViewModel drefesUserViewModel;
    private Action<DrefesLeagueUser> onClickItem;

    public void Initialize(DrefesLeagueUser drefesUser, Dictionary<string, Asset> assetDictionary, Action<DrefesLeagueUser> onClickItem)
    {
        drefesUserViewModel.BindEntityToView(assetDictionary, drefesUser);
        this.onClickItem = onClickItem;
    }

    public void OnClickItem()
    {
        if (onClickItem != null)
            onClickItem(drefesUserViewModel.Entity);
    }
}
