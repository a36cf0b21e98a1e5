/*
 * Adds the background texture, loaded lazily from the entity's asset code, after the base binding.
 */
using UnityEngine;

public class AnniversarieViewModel : AnniversaryViewModelBase
{
	[SerializeField]
	private UITexture backgroundTexture = null;                              // 背景

	protected override void AfterBindEntityToView()
	{
		GameKit.UIUtil.TrySetTextureLazy(this.backgroundTexture, this.assetDictionary, this.entity.BackgroundTextureAssetCode);
	}
}
