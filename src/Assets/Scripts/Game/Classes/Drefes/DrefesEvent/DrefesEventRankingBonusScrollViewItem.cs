/*
 * One row of the ranking-bonus list. It shows the rank range or percent band the bonus covers and
 * its reward contents. It also shows a receive button whose state depends on whether the user's
 * rank falls in the range and whether the bonus was already received. Initialize stores the data
 * and renders it at once. The parent list reads IsAchieved to choose its scroll target, and a
 * click passes this item to OnClickReceiveButton.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DrefesEventRankingBonusScrollViewItem : MonoBehaviour
{
    [SerializeField]
    private GameObject rankRangeBase;

    [SerializeField]
    private UILabel rankRangeBegin;

    [SerializeField]
    private UILabel rankRangeEnd;

    [SerializeField]
    private GameObject rankPercentBase;

    [SerializeField]
    private UILabel rankPercent;

    [SerializeField]
    private GameObject rankPercentRangeBase;

    [SerializeField]
    private UILabel rankPercentRangeBegin;

    [SerializeField]
    private UILabel rankPercentRangeEnd;

    [SerializeField]
    private NavigationButton navigationButton;

    [SerializeField]
    private List<ContentViewModel> contentViewModels;

    private DrefesEvent drefesEvent;

    private int userRank;

    private ReceivedRankingBonusMap receivedRankingBonusMap;

    private Dictionary<string, Asset> assetDictionary;

    public DrefesEventRankingBonus RankingBonus { get; set; }

    public Action<DrefesEventRankingBonusScrollViewItem> OnClickReceiveButton { get; set; }

    /// <summary>
    /// The range is inclusive at both ends: with StartRank 11 and EndRank 50, ranks 11 and 50 are
    /// achieved and 51 is not. Only absolute ranks are compared, even when the row displays
    /// percentages.
    /// </summary>
    public bool IsAchieved
    {
        get
        {
            if (RankingBonus.StartRank <= userRank)
            {
                return userRank <= RankingBonus.EndRank;
            }
            return false;
        }
    }

    /// <summary>
    /// A bonus ID missing from the map counts as not received.
    /// </summary>
    public bool IsReceived
    {
        get
        {
            if (receivedRankingBonusMap.ContainsKey(RankingBonus.BonusId))
            {
                return receivedRankingBonusMap[RankingBonus.BonusId];
            }
            return false;
        }
    }

    public void Initialize(DrefesEvent drefesEvent, DrefesEventRankingBonus rankingBonus, int userRank, ReceivedRankingBonusMap receivedRankingBonusMap, Dictionary<string, Asset> assetDictionary)
    {
        this.drefesEvent = drefesEvent;
        RankingBonus = rankingBonus;
        this.userRank = userRank;
        this.receivedRankingBonusMap = receivedRankingBonusMap;
        this.assetDictionary = assetDictionary;
        UpdateView();
    }

    private void UpdateView()
    {
        // Every optional part is hidden and the button disabled first, so only the branches below
        // turn things back on.
        GameKit.UIUtil.TrySetActive(rankRangeBase, false);
        GameKit.UIUtil.TrySetActive(rankPercentBase, false);
        GameKit.UIUtil.TrySetActive(rankPercentRangeBase, false);
        GameKit.UIUtil.TrySetActive(navigationButton, false);
        navigationButton.DisableButton();
        // Picks one display mode: the rank range when the event enables it, else a percent band
        // when the start percent is above zero, else a single end percent. Percentages are
        // floored, so 12.7 shows "12".
        if (drefesEvent.RankingBonusRankRangeEnabled)
        {
            GameKit.UIUtil.TrySetActive(rankRangeBase, true);
            GameKit.UIUtil.TrySetText(rankRangeBegin, string.Format(AppLocalization.Dictionary.RangeBeginFormat, TextUtil.NumberFormat(RankingBonus.StartRank)));
            GameKit.UIUtil.TrySetText(rankRangeEnd, TextUtil.NumberFormat(RankingBonus.EndRank));
        }
        else if (RankingBonus.StartRankPercent > 0f)
        {
            GameKit.UIUtil.TrySetActive(rankPercentRangeBase, true);
            GameKit.UIUtil.TrySetText(rankPercentRangeBegin, Mathf.FloorToInt(RankingBonus.StartRankPercent).ToString());
            GameKit.UIUtil.TrySetText(rankPercentRangeEnd, Mathf.FloorToInt(RankingBonus.EndRankPercent).ToString());
        }
        else
        {
            GameKit.UIUtil.TrySetActive(rankPercentBase, true);
            GameKit.UIUtil.TrySetText(rankPercent, Mathf.FloorToInt(RankingBonus.EndRankPercent).ToString());
        }
        // The button appears only when the event enables ranking bonuses and the rank is achieved.
        // A received bonus shows a blue button that stays disabled, because only the unreceived
        // branch enables it.
        if (drefesEvent.RankingBonusEnabled && IsAchieved)
        {
            GameKit.UIUtil.TrySetActive(navigationButton, true);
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
        // With no content slots configured, no rewards are shown.
        if (contentViewModels == null)
        {
            return;
        }
        for (int i = 0; i < contentViewModels.Count; i++)
        {
            // Slots beyond the bonus count are hidden. For example, three slots with two bonuses
            // hide the third, and a null bonus list hides them all.
            if (RankingBonus.Bonuses != null && i < RankingBonus.Bonuses.Count)
            {
                GameKit.UIUtil.TrySetActive(contentViewModels[i], true);
                contentViewModels[i].BindEntityToView(assetDictionary, RankingBonus.Bonuses[i]);
            }
            else
            {
                GameKit.UIUtil.TrySetActive(contentViewModels[i], false);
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
