/*
 * Builds the ranking-bonus list. It creates one row per bonus under this object, gives each row
 * the shared event, rank, received map and assets, and wires it to ReceiveItem. It then
 * initializes the scroll view with the rows and a target row. ReceiveItem must be set before
 * Initialize, since it is copied into each row when the row is created.
 */
using System;
using System.Collections.Generic;

public class DrefesEventRankingBonusView : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    private ListScrollView rankingBonusScrollView;

    [UnityEngine.SerializeField]
    private DrefesEventRankingBonusScrollViewItem rankingBonusScrollViewItemPrefab;

    private DrefesEvent drefesEvent;

    private int userRank;

    private ReceivedRankingBonusMap receivedRankingBonusMap;

    private List<DrefesEventRankingBonus> rankingBonuses;

    private Dictionary<string, Asset> assetDictionary;

    public Action<DrefesEventRankingBonusScrollViewItem> ReceiveItem { get; set; }

    public void Initialize(DrefesEvent drefesEvent, int userRank, ReceivedRankingBonusMap receivedRankingBonusMap, List<DrefesEventRankingBonus> rankingBonuses, Dictionary<string, Asset> assetDictionary)
    {
        this.drefesEvent = drefesEvent;
        this.userRank = userRank;
        this.receivedRankingBonusMap = receivedRankingBonusMap;
        this.rankingBonuses = rankingBonuses;
        this.assetDictionary = assetDictionary;
        UpdateView();
    }

    private void UpdateView()
    {
        List<UIWidget> list = new List<UIWidget>();
        UIWidget primaryTarget = null;
        foreach (DrefesEventRankingBonus rankingBonuse in rankingBonuses)
        {
            DrefesEventRankingBonusScrollViewItem component = GameKit.GameObjectUtil.CreateGameObject(rankingBonusScrollViewItemPrefab.gameObject, base.gameObject).GetComponent<DrefesEventRankingBonusScrollViewItem>();
            component.Initialize(drefesEvent, rankingBonuse, userRank, receivedRankingBonusMap, assetDictionary);
            component.OnClickReceiveButton = ReceiveItem;
            UIWidget component2 = component.GetComponent<UIWidget>();
            // The target is overwritten on each match, so the last achieved row in list order
            // wins. It stays null when ranking bonuses are disabled or no row is achieved.
            if (drefesEvent.RankingBonusEnabled && component.IsAchieved)
            {
                primaryTarget = component2;
            }
            list.Add(component2);
        }
        rankingBonusScrollView.Initialize(list, primaryTarget);
    }
}
