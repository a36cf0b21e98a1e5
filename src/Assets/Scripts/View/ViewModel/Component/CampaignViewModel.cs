/*
 * Shows a campaign's banner and tag textures. Both are set once the base binding finishes.
 * LoadLazyAssets and UnloadLazyAssets load and release the same two asset codes, so they are meant
 * to be called as a pair.
 */
using UnityEngine;

public class CampaignViewModel : CampaignViewModelBase
{
	[SerializeField]
	private UITexture banner = null;                              // canpain_bnr

	[SerializeField]
	private UITexture campaignTag = null;                         // canpain_tag

	protected override void AfterBindEntityToView()
	{
		GameKit.UIUtil.TrySetTexture(this.banner, this.assetDictionary, this.entity.BannerAssetCode);
		GameKit.UIUtil.TrySetTexture(this.campaignTag, this.assetDictionary, this.entity.TagAssetCode);
	}

	// 大きい画像はあとでローディングする
	public void LoadLazyAssets()
	{
		GameKit.UIUtil.TrySetTextureLazy(this.banner, this.assetDictionary, this.entity.BannerAssetCode);
		GameKit.UIUtil.TrySetTextureLazy(this.campaignTag, this.assetDictionary, this.entity.TagAssetCode);
	}

	/// <summary>
	/// Uses the same codes as LoadLazyAssets so that each lazy load is released.
	/// </summary>
	public void UnloadLazyAssets()
	{
		GameKit.UIUtil.TryUnSetTextureLazy(this.banner, this.assetDictionary, this.entity.BannerAssetCode);
		GameKit.UIUtil.TryUnSetTextureLazy(this.campaignTag, this.assetDictionary, this.entity.TagAssetCode);
	}
}
