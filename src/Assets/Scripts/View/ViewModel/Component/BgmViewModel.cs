/*
 * Shows a BGM entity's icon on bind, and lets the icon be loaded lazily or released later through
 * the matching Load and Unload pair.
 */
using UnityEngine;

/// <summary>
/// BGMを表示するViewModel
/// </summary>
/// <remarks>
/// Viewクラスから利用する
/// </remarks>
public class BgmViewModel : BgmViewModelBase
{
	[SerializeField]
	private UITexture icon;

	protected override void AfterBindEntityToView()
	{
		GameKit.UIUtil.TrySetTexture(this.icon, this.assetDictionary, this.entity.IconAssetCode);
	}

	// 大きい画像はあとでローディングする
	public void LoadLazyAssets()
	{
		GameKit.UIUtil.TrySetTextureLazy(this.icon, this.assetDictionary, this.entity.IconAssetCode);
	}

	public void UnloadLazyAssets()
	{
		GameKit.UIUtil.TryUnSetTextureLazy(this.icon, this.assetDictionary, this.entity.IconAssetCode);
	}
}
