/*
 * Fills a scroll view with one row per ranking bonus and focuses the row that matches the player's
 * rank. Each row copies the receive handler when it is built, so ReceiveItem must be assigned
 * before Initialize.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class RankingBonusView : MonoBehaviour
{
    [SerializeField]
    ListScrollView rankingBonusScrollView = null;
    [SerializeField]
    RankingBonusScrollViewItem rankingBonusScrollViewItemPrefab = null;

    int userRank;
    ReceivedRankingBonusMap receivedRankingBonusMap;
    List<RankingBonus> rankingBonuses;
    bool rankingBonusEnabled;
    Dictionary<string, Asset> assetDictionary;


    public Action<RankingBonusScrollViewItem> ReceiveItem { get; set; }


    public void Initialize(int userRank, ReceivedRankingBonusMap receivedRankingBonusMap, List<RankingBonus> rankingBonuses, bool rankingBonusEnabled, Dictionary<string, Asset> assetDictionary)
    {
        this.userRank = userRank;
        this.receivedRankingBonusMap = receivedRankingBonusMap;
        this.rankingBonuses = rankingBonuses;
        this.rankingBonusEnabled = rankingBonusEnabled;
        this.assetDictionary = assetDictionary;


        UpdateView();
    }

    void UpdateView()
    {
        var widgets = new List<UIWidget>();
        UIWidget selectWidget = null;

        foreach (var rankingBonus in rankingBonuses)
        {
            var rankingBonusScrollViewItem = GameObjectUtil.CreateGameObject(rankingBonusScrollViewItemPrefab.gameObject, gameObject).GetComponent<RankingBonusScrollViewItem>();
            rankingBonusScrollViewItem.Initialize(rankingBonusEnabled, rankingBonus, userRank, receivedRankingBonusMap, assetDictionary);
            rankingBonusScrollViewItem.OnClickReceiveButton = ReceiveItem;

            var widget = rankingBonusScrollViewItem.GetComponent<UIWidget>();

            // Each later match overwrites the earlier one, so the last achieved row in list order
            // gets the focus. With rankings disabled or no match, no row is focused.
            if (rankingBonusEnabled && rankingBonusScrollViewItem.IsAchieved)
            {
                selectWidget = widget;
            }

            widgets.Add(widget);
        }

        rankingBonusScrollView.Initialize(widgets, selectWidget);
    }
}
