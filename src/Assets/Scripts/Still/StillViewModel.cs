/*
 * Shows a still with optional full-size and background textures. Binding only shows or hides the
 * thumbnail, depending on whether a thumbnail asset code exists. LoadAsset lazily loads each
 * texture that has a non-empty code, and UnloadAsset releases them. Both do nothing before an
 * entity is bound.
 */
using UnityEngine;

public class StillViewModel : StillViewModelBase
{
    [SerializeField]
	protected UITexture StillImage;

    [SerializeField]
	protected UITexture StillFullSizeImage;

    [SerializeField]
	protected UITexture BackgroundImage;

    protected override void AfterBindEntityToView()
    {
		GameKit.UIUtil.TrySetActive(this.StillImage, !string.IsNullOrEmpty(this.entity.ThumbnailAssetCode));
	}

	/// <summary>
	/// Replaces the serialized background reference. Call it before LoadAsset so the background
	/// loads into the new texture.
	/// </summary>
	public void SetBackgroundImageTexture(UITexture backgroundImage)
	{
		this.BackgroundImage = backgroundImage;
	}

	public void LoadAsset()
    {
        if (this.entity != null)
        {
    		if (!string.IsNullOrEmpty(this.entity.ThumbnailAssetCode))
    		{
				GameKit.UIUtil.TrySetTextureLazy(this.StillImage, this.assetDictionary, this.entity.ThumbnailAssetCode);
    		}
            if (!string.IsNullOrEmpty(this.entity.FullSizeAssetCode))
            {
                GameKit.UIUtil.TrySetTextureLazy(this.StillFullSizeImage, this.assetDictionary, this.entity.FullSizeAssetCode);
            }
    		if (!string.IsNullOrEmpty(this.entity.BackgroundAssetCode))
    		{
				GameKit.UIUtil.TrySetTextureLazy(this.BackgroundImage, this.assetDictionary, this.entity.BackgroundAssetCode);
    		}
        }
    }

    public void UnloadAsset()
    {
        if (this.entity != null)
        {
            if (this.StillImage != null)
            {
                this.StillImage.UnsetTextureFromLazyAsset(this.assetDictionary, this.entity.ThumbnailAssetCode);
            }

            if (this.StillFullSizeImage != null)
            {
                this.StillFullSizeImage.UnsetTextureFromLazyAsset(this.assetDictionary, this.entity.FullSizeAssetCode);
            }

            // A default background is left loaded; only a background specific to this entity is
            // released.
            if (this.BackgroundImage != null && !this.entity.IsDefaultBackground)
            {
                this.BackgroundImage.UnsetTextureFromLazyAsset(this.assetDictionary, this.entity.BackgroundAssetCode);
            }
        }
    }
}
