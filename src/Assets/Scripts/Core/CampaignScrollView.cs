/*
 * Builds the campaign banner area: one featured slot under pickupRoot plus a row of banners handed
 * to the endless centering scroll view. Initialize fills the featured slot according to the user's
 * rookie-mission state. Once the missions are cleared, the chosen pickup campaign goes in the slot
 * and is left out of the row. Before that, a rookie-mission item fills the slot and every campaign
 * stays in the row. Clicks go back through the supplied callbacks. ResetView destroys the created
 * children; Initialize adds new ones on each call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CampaignScrollView : MonoBehaviour
{
    #region SerializedField
    [SerializeField]
    EndlessCenteringScrollView scrollView;
    [SerializeField]
    RookieMissionCampaignScrollViewItem rookieMissionCampaignScrollViewItemPrefab;
    [SerializeField]
    UIWidget pickupRoot;
    [SerializeField]
    CampaignScrollViewItem pickupCampaignItemPrefab;
    [SerializeField]
    CampaignScrollViewItem campaignScrollViewItemPrefab;
    #endregion

    public void Initialize(UserRookieMission userRookieMission, Action onClickRookieMission, List<Campaign> campaigns, int pickupCampaignId, Action<Campaign> onClickCampaign, Dictionary<string, Asset> assets)
    {
        // A null or empty list returns at once, so neither the featured slot nor the scroll view
        // is set up.
        if (ListUtil.IsNullOrEmpty(campaigns))
        {
            return;
        }

        var pickupCampaign = campaigns.Find(_campaign => _campaign.Id == pickupCampaignId);
        // An id that is not in the list falls back to the first campaign; with pickupCampaignId 99
        // and campaign ids [3, 5], campaign 3 is featured.
        if (pickupCampaign == null)
        {
            pickupCampaign = campaigns[0];
        }

        // 新規ユーザー用の対応
        // ここだけPickup分は表示せずに、UserRookieMissionが終わったら表示する
        if (GameKit.Service<UserService>.SharedInstance.User.RookieMissionCleared)
        {
            var pickupGameObject = GameKit.GameObjectUtil.CreateGameObject(pickupCampaignItemPrefab.gameObject, pickupRoot.gameObject);
            var pickupItem = ComponentUtil.GetComponent<CampaignScrollViewItem>(pickupGameObject);
            pickupItem.Initialize(pickupCampaign, assets, () =>
            {
                onClickCampaign(pickupCampaign);
            });
        }
        else
        {
            var pickupGameObject = GameKit.GameObjectUtil.CreateGameObject(rookieMissionCampaignScrollViewItemPrefab.gameObject, pickupRoot.gameObject);
            var rookieMissionCampaignScrollViewItem = pickupGameObject.GetComponent<RookieMissionCampaignScrollViewItem>();
            rookieMissionCampaignScrollViewItem.Initialize(userRookieMission, onClickRookieMission);
        }

        var widgets = new List<UIWidget>();
        // The same cleared flag is checked again per campaign, so the featured campaign is skipped
        // only in the cleared case and never shows twice.
        foreach (var campaign in campaigns)
        {
            // 新規ユーザー用の対応
            if (GameKit.Service<UserService>.SharedInstance.User.RookieMissionCleared)
            {
                if (pickupCampaign != null && campaign.Id == pickupCampaign.Id)
                {
                    continue;
                }
            }

            // Each click closure captures its own campaign, so a banner reports the campaign it
            // was built for.
            var item = campaign;
            var gameObject = GameKit.GameObjectUtil.CreateGameObject(campaignScrollViewItemPrefab.gameObject, this.gameObject);
            var scrollViewItem = ComponentUtil.GetComponent<CampaignScrollViewItem>(gameObject);
            scrollViewItem.Initialize(item, assets, () =>
            {
                onClickCampaign(item);
            });
            widgets.Add(scrollViewItem.GetComponent<UIWidget>());
        }

        // Only row banners are passed in; the featured item lives under pickupRoot and does not
        // scroll.
        scrollView.Initialize(widgets);
    }

    /// <summary>
    /// 表示物削除
    /// </summary>
    public void ResetView()
    {
        // GameObject.Destroy is deferred to the end of the frame, so the children still exist for
        // the rest of the current frame.
        foreach (Transform childTrasform in pickupRoot.gameObject.transform)
        {
            GameObject.Destroy(childTrasform.gameObject);
        }

        foreach (Transform childTransform in scrollView.gameObject.transform)
        {
            GameObject.Destroy(childTransform.gameObject);
        }
    }
}
