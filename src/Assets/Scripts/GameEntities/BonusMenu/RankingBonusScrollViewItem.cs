/*
 * One row of a ranking bonus list. It shows a rank range, as many rewards as it has content slots
 * for, and a receive button that appears only when rankings are enabled and the player's rank
 * falls in the range. Initialize stores the inputs and draws the row once, and taps forward the
 * row to OnClickReceiveButton.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class RankingBonusScrollViewItem : MonoBehaviour
{
    [SerializeField]
    UILabel rankRangeBegin = null;
    [SerializeField]
    UILabel rankRangeEnd = null;
    [SerializeField]
    NavigationButton navigationButton = null;

    [SerializeField]
    List<ContentViewModel> contentViewModels = null;

    bool rankingEnabled;
    int userRank;
    ReceivedRankingBonusMap receivedRankingBonusMap;
    Dictionary<string, Asset> assetDictionary;


    public RankingBonus RankingBonus { get; set; }

    public Action<RankingBonusScrollViewItem> OnClickReceiveButton { get; set; }

    public bool IsAchieved
    {
        get
        {
            // Both ends are inclusive: with StartRank 11 and EndRank 50, ranks 11 and 50 are
            // achieved and 51 is not.
            return RankingBonus.StartRank <= userRank && userRank <= RankingBonus.EndRank;
        }
    }

    public bool IsReceived
    {
        // Keyed by BonusId rather than by rank; a missing key counts as not received.
        get { return receivedRankingBonusMap.ContainsKey(RankingBonus.BonusId) && receivedRankingBonusMap[RankingBonus.BonusId]; }
    }


    public void Initialize(bool rankingEnabled, RankingBonus rankingBonus, int userRank, ReceivedRankingBonusMap receivedRankingBonusMap, Dictionary<string, Asset> assetDictionary)
    {
        this.rankingEnabled = rankingEnabled;
        RankingBonus = rankingBonus;
        this.userRank = userRank;
        this.receivedRankingBonusMap = receivedRankingBonusMap;
        this.assetDictionary = assetDictionary;


        UpdateView();
    }

    void UpdateView()
    {
        // The button is hidden and disabled first, so rows outside the range, or rows shown while
        // rankings are disabled, have no button.
        UIUtil.TrySetActive(navigationButton, false);

        UIUtil.TrySetText(rankRangeBegin, string.Format(AppLocalization.Dictionary.RangeBeginFormat, TextUtil.NumberFormat(RankingBonus.StartRank)));
        UIUtil.TrySetText(rankRangeEnd, TextUtil.NumberFormat(RankingBonus.EndRank));
        navigationButton.DisableButton();

        if (rankingEnabled
            && IsAchieved)
        {
            UIUtil.TrySetActive(navigationButton, true);

            // A received row shows the blue already-received label and stays disabled.
            if (IsReceived)
            {
                navigationButton.Label.text = AppLocalization.Dictionary.EventAlreadyReceivedButtonTitle;
                navigationButton.ChangeButtonType(NavigationButton.ButtonType.SmallBlue);
            }
            else
            {
                navigationButton.Label.text = AppLocalization.Dictionary.EventReceiveButtonTitle;
                navigationButton.ChangeButtonType(NavigationButton.ButtonType.SmallYellow);
                navigationButton.EnableButton();
            }
        }

        if (contentViewModels != null)
        {
            // Slot i shows reward i when that reward exists, and extra slots are hidden. With 3
            // slots and 2 rewards the third slot is hidden; with no reward list every slot is
            // hidden.
            for (int i = 0; i < contentViewModels.Count; i++)
            {
                if (RankingBonus.Bonuses != null && i < RankingBonus.Bonuses.Count)
                {
                    UIUtil.TrySetActive(contentViewModels[i], true);
                    contentViewModels[i].BindEntityToView(assetDictionary, RankingBonus.Bonuses[i]);
                }
                else
                {
                    UIUtil.TrySetActive(contentViewModels[i], false);
                }
            }
        }
    }

    public void OnClickReceive()
    {
        if (OnClickReceiveButton != null)
        {
            OnClickReceiveButton(this);
        }
    }
}
