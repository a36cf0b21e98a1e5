using UnityEngine;
using GameKit;

/// <summary>
/// Customized MiniCostumeViewModel
/// </summary>
/// \ingroup Custom_ViewModel
public class MiniCostumeViewModel : MiniCostumeViewModelBase
{
	/// <summary>
	/// One texture is shared by the eager bind and by the lazy load and unload methods.
	/// </summary>
	[SerializeField]
	private UITexture iconTexture;

	/// <summary>
	/// Raises the after bind entity to view event.
	/// </summary>
	protected override void AfterBindEntityToView()
	{
		UIUtil.TrySetTexture(iconTexture, assetDictionary, entity.IconAssetCode);
	}
	
	/// <summary>
	/// Valid only after a bind, because it reads entity and assetDictionary set there.
	/// </summary>
	public void LoadLazyAssets()
	{
		UIUtil.TrySetTextureLazy(iconTexture, assetDictionary, entity.IconAssetCode);
	}

	/// <summary>
	/// Uses the current entity's asset code, so it matches LoadLazyAssets only if no rebind to
	/// another entity happened in between.
	/// </summary>
	public void UnloadLazyAssets()
	{
		UIUtil.TryUnSetTextureLazy(iconTexture, assetDictionary, entity.IconAssetCode);
	}
}
