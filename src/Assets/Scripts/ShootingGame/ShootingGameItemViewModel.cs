/*
 * Sets the item's body texture from the asset dictionary on binding. LoadLazyAssets sets it again
 * through the lazy path and reads the bound entity, so it must follow a bind.
 */
using UnityEngine;
using GameKit;

public class ShootingGameItemViewModel : ShootingGameItemViewModelBase
{
	[SerializeField]
	private UITexture bodyTexture;

    protected override void AfterBindEntityToView()
    {
		GameKit.UIUtil.TrySetTexture(this.bodyTexture, assetDictionary, entity.BodyTextureAssetCode);
    }

	public void LoadLazyAssets()
	{
		GameKit.UIUtil.TrySetTextureLazy(this.bodyTexture, assetDictionary, entity.BodyTextureAssetCode);
	}

	public void UnloadLazyAssets()
	{
	}
}
