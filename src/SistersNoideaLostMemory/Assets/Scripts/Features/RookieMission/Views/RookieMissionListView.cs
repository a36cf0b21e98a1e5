/*
 * Builds the rookie mission list. Initialize stores the missions, the user's mission state, the
 * assets and an optional callback. SetUpScrollView then creates a row for each mission whose bonus
 * the user has not received and hands those rows to the scroll view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class RookieMissionListView : PlainView
{
    [SerializeField]
    GKUIScrollView scrollView;

    List<RookieMission> missions;
    UserRookieMission userMission;
    Dictionary<string, Asset> assetMap;
    Action callbackAction;

    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/RookieMission/RookieMissionListView"); } }

    public void Initialize(List<RookieMission> missions, UserRookieMission userMission, Dictionary<string, Asset> assetMap, Action callbackAction = null)
    {
        this.missions = missions;
        this.userMission = userMission;
        this.assetMap = assetMap;
        this.callbackAction = callbackAction;
        this.SetUpScrollView();
    }

    public void SetUpScrollView()
    {
        bool isReceived = true;

        var scrollViewItems = new List<ScrollViewItem>();

        foreach (RookieMission missions in this.missions)
        {
            // A mission whose id is missing from the received map, or mapped to false, counts as
            // unreceived and gets a row. For example, three missions with one mapped to true build
            // two rows.
            var isReceivedRookieMissionBonusMap = this.userMission.ReceivedRookieMissionBonusMap.ContainsKey (missions.Id) && this.userMission.ReceivedRookieMissionBonusMap [missions.Id] == isReceived;

            if (!isReceivedRookieMissionBonusMap)
            {
                scrollViewItems.Add(this.CreateScrollViewItem(missions));
            }
        }

        this.scrollView.Initialize(scrollViewItems, 0);
    }

    ScrollViewItem CreateScrollViewItem(RookieMission mission)
    {
        var scrollViewItemPrefab = this.scrollView.ScrollViewItemPrefab;
        // Each row is instantiated from the scroll view's item prefab under this view's GameObject
        // and gets the same user state, assets and callback.
        var scrollViewItem = GameObjectUtil.CreateGameObject(scrollViewItemPrefab, this.gameObject);
        var rookieMissionScrollViewItem = scrollViewItem.GetComponent<RookieMissionScrollViewItem>();
        rookieMissionScrollViewItem.Initialize(mission, this.userMission, this.assetMap, this.callbackAction);
        return rookieMissionScrollViewItem;
    }
}
