/*
 * Shows one campaign banner texture taken from the asset dictionary and forwards a banner click to
 * the callback stored by Initialize, which must run before OnClickBanner because the callback is
 * invoked without a null check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CampaignScrollViewItem : MonoBehaviour
{
    #region SerializeField
    [SerializeField]
    UITexture campaignBannerTexture;
    #endregion
    Action onClickBanner;

    public void Initialize(Campaign campaign, Dictionary<string, Asset> assetDictionary, Action onClickBanner)
    {
        GameKit.UIUtil.TrySetTexture(campaignBannerTexture, assetDictionary, campaign.BannerAssetCode);
        this.onClickBanner = onClickBanner;
    }

    public void OnClickBanner()
    {
        onClickBanner();
    }
}
