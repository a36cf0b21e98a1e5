/*
 * Fills a fixed set of serialized ContentViewModel slots with the bonuses of a DrefesLeagueBonus,
 * running as the base class's after-bind hook.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using GameKit;

public class DrefesLeagueBonusViewModel : DrefesLeagueBonusViewModelBase
{
    [SerializeField]
    private List<ContentViewModel> contentViewModels;


    /*
     *  INITIALIZATION
     */
    protected override void AfterBindEntityToView()
    {
        // The slot count drives the loop; for example with 5 slots and 3 bonuses, slots 0 to 2 are
        // shown and bound and 3 and 4 are hidden. Bonuses beyond the slot count are not shown.
        for (int i=0; i<contentViewModels.Count; i++)
        {
            if (i < entity.Bonuses.Count)
            {
                UIUtil.TrySetActive(contentViewModels[i], true);
                contentViewModels[i].BindEntityToView(assetDictionary, entity.Bonuses[i]);
            }
            else
            {
                UIUtil.TrySetActive(contentViewModels[i], false);
            }
        }
    }
}
