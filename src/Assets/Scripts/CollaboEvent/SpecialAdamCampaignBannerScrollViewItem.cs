/*
 * Shows one banner entry with its texture, taken from the asset dictionary by the banner's asset
 * code, and its description, and forwards taps to the callback given at Initialize.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using GameKit;

public class SpecialAdamCampaignBannerScrollViewItem : MonoBehaviour
{
	// @file part_special_adam_banner.prefab
	#region serialize

	[SerializeField]
	UITexture texture;
	[SerializeField]
	UILabel description;

	#endregion

	private Action onClickBanner;

	#region register method

	public void Initialize(CollaboEventAdamTopResponse.Banner banner, Dictionary<string, Asset> assetDictionary, Action onClickBanner)
	{
		this.onClickBanner = onClickBanner;

		UIUtil.TrySetTexture(this.texture, assetDictionary, banner.AssetCode);
		UIUtil.TrySetText(this.description, banner.Description);
	}

	#endregion

	#region event handler

	public void OnClickBanner()
	{
		// Taps before Initialize, or with a null callback, do nothing.
		if (this.onClickBanner != null)
		{
			this.onClickBanner();
		}
	}

	#endregion
}
