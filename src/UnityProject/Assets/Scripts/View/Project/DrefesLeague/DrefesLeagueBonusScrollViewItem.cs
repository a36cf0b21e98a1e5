/*
 * Renders one league bonus row. When no user is given, the status button is hidden. Otherwise the
 * button is shown but disabled, and reads "already received" (small blue) or "not achieved" (small
 * gray) depending on the user's ReceivedBonusMap entry for this bonus's rank. The bonus itself is
 * bound to its view model in every case.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class DrefesLeagueBonusScrollViewItem : MonoBehaviour
{
    [SerializeField] NavigationButton navigationButton;
    [SerializeField] DrefesLeagueBonusViewModel drefesLeagueBonusViewModel;

    DrefesLeagueUser drefesLeagueUser;
    DrefesLeagueBonus leagueBonus;
    Dictionary<string, Asset> assetDictionary;

    public void Initialize(DrefesLeagueUser drefesLeagueUser, DrefesLeagueBonus leagueBonus, Dictionary<string, Asset> assetDictionary)
    {
        this.drefesLeagueUser = drefesLeagueUser;
        this.leagueBonus      = leagueBonus;
        this.assetDictionary  = assetDictionary;

        UpdateView();
    }

    void UpdateView()
    {
        if (this.drefesLeagueUser == null)
        {
            UIUtil.TrySetActive(navigationButton, false);
        }
        else
        {
            UIUtil.TrySetActive(navigationButton, true);
            // The button only displays status, so it is disabled whichever label it gets.
            navigationButton.DisableButton();
            
            // A rank missing from ReceivedBonusMap is treated the same as a false entry: not
            // received.
            if (this.drefesLeagueUser.ReceivedBonusMap.ContainsKey(leagueBonus.LeagueRank) && this.drefesLeagueUser.ReceivedBonusMap[leagueBonus.LeagueRank])
            {
                UIUtil.TrySetText(navigationButton.Label, AppLocalization.Dictionary.EventAlreadyReceivedButtonTitle);
                navigationButton.ChangeButtonType(NavigationButton.ButtonType.SmallBlue);
            }
            else
            {
                UIUtil.TrySetText(navigationButton.Label, AppLocalization.Dictionary.EventNotAchievedButtonTitle);
                navigationButton.ChangeButtonType(NavigationButton.ButtonType.SmallGray);
            }
        }
        
        this.drefesLeagueBonusViewModel.BindEntityToView(this.assetDictionary, this.leagueBonus);
    }
}
