/*
 * Drives the campaign list button: its badge counts the campaigns that began after the stored
 * last-opened time. A click first reports the opening to the server, then presents the list modal
 * with the stored campaigns and data. The server reply supplies the new last-opened time, and the
 * badge is recounted from it. Initialize must run before any click, because the click reuses the
 * fields it stores.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class CampaignListButton : MonoBehaviour
{
    [SerializeField]
    IconBadge iconBadge;

    List<Campaign> campaigns;
    DateTime lastOpenedAt;
    Dictionary<string, Asset> assetDictionary;

    Action<Campaign> onClickCampaign;

    public Action OnOpen { get; set; }
    public Action OnClose { get; set; }

    public void Initialize(List<Campaign> campaigns, DateTime lastOpenedAt, Dictionary<string, Asset> assetDictionary, Action<Campaign> onClickCampaign)
    {
        this.campaigns = campaigns;
        this.lastOpenedAt = lastOpenedAt;
        this.assetDictionary = assetDictionary;
        this.onClickCampaign = onClickCampaign;

        this.UpdateBadge();
    }

    private void UpdateBadge()
    {
        int count = 0;
        foreach (var c in campaigns)
        {
            // The comparison is strict, so a campaign that began exactly at lastOpenedAt is not
            // counted.
            if (c.BeganAt > this.lastOpenedAt)
            {
                count++;
            }
        }

        if (count > 0)
        {
            iconBadge.Text = count.ToString();
        }
        else
        {
            iconBadge.Text = string.Empty;
        }
    }

    public void OnClickCampaignList()
    {
        this.ParentController().CommunicateServer(new UserOpenCampaignListRequest(), (ServerResponse _response) =>
        {
            if (OnOpen != null)
            {
                this.OnOpen();
            }

            var campaignListView = this.ParentController().PresentModalView<CampaignListView>(CampaignListView.Prefab);
            // The modal receives the old lastOpenedAt, because the field is replaced only after
            // this call.
            campaignListView.Initialize(this.campaigns, this.lastOpenedAt, this.assetDictionary, this.onClickCampaign);
            campaignListView.AddOnCloseDelegate((_layer) =>
            {
                if (OnClose != null)
                {
                    this.OnClose();
                }
                return;
            });

            var response = _response as UserOpenCampaignListResponse;
            // The badge recount below uses this server time, so every campaign that began up to it
            // drops out of the count.
            this.lastOpenedAt = response.CampaignListLastOpenedAt;
            this.UpdateBadge();
        });
    }
}
