/*
 * Loads a chapter title texture only while the item is visible. The owning scroll view calls
 * SetContentsVisible, which starts a lazy load once each time the item becomes visible and shows a
 * loading sprite when the asset is not cached. It unloads the texture when the item is hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class ChapterScrollViewItem : ButtonScrollViewItem
{
	#region serialize

	[SerializeField]
	UITexture texture;
	[SerializeField]
	UISprite loadingSprite; // ローディング中に表示するスプライト

	#endregion

	#region field

	Dictionary<string, Asset> assetDictionary;
	string textureAssetCode;

	/// <summary>
	/// Reset on hide so the texture loads again the next time the item comes into view.
	/// </summary>
	bool isTextureLoaded;

	#endregion
	#region register method

	public void Initialize(Dictionary<string, Asset> assetDictionary, string textureAssetCode)
	{
		this.assetDictionary = assetDictionary;
		this.textureAssetCode = textureAssetCode;
	}

	#endregion
	#region public method

	public override void SetContentsVisible(bool visible)
	{
		base.SetContentsVisible(visible); 

		if (visible)
		{
			if (!this.isTextureLoaded)
			{
				this.isTextureLoaded = true;
				// The asset code must be a key in the dictionary, or this indexer throws.
				if (!assetDictionary[this.textureAssetCode].IsCached)
				{
					UIUtil.TrySetActive(this.loadingSprite, true);
				}
				UIUtil.TrySetTextureLazy(this.texture, this.assetDictionary, this.textureAssetCode);
			}
		}
		else
		{
			this.isTextureLoaded = false;
			UIUtil.TryUnSetTextureLazy(this.texture, this.assetDictionary, this.textureAssetCode);
		}

		// Checked on every call, so the loading sprite goes away on a later call once the lazy
		// load has filled the texture.
		if (this.texture.mainTexture != null)
		{
			UIUtil.TrySetActive(this.loadingSprite, false);
		}
	}

	#endregion
}
