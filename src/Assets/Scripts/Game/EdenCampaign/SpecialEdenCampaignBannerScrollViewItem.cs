/*
 * Shows one campaign banner in a scroll list. Initialize fills its texture from the asset
 * dictionary using the banner's asset code, fills its label from the banner description, and
 * stores a click callback that OnClickBanner forwards.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

public class SpecialEdenCampaignBannerScrollViewItem : MonoBehaviour {
  [SerializeField] UITexture texture;
  [SerializeField] UILabel description;

  Action onClickBanner;

  // ========================================
  // Lifecycle
  // ========================================

  public void Initialize(
    CollaboEventEdenTopResponse.Banner banner,
    Dictionary<string, Asset> assetDictionary,
    Action onClickBanner
  ) {
    this.onClickBanner = onClickBanner;
    UIUtil.TrySetTexture(this.texture, assetDictionary, banner.AssetCode);
    UIUtil.TrySetText(this.description, banner.Description);
  }

  // ========================================
  // Button Events
  // ========================================

  public void OnClickBanner() {
    // No callback is required; a banner set up without one ignores clicks.
    if (this.onClickBanner != null) {
      this.onClickBanner();
    }
  }
}
