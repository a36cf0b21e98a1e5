using UnityEngine;
using GameKit;

/// <summary>
/// Login bonus view model.
/// </summary>
/// \ingroup Custom_ViewModel
public class LoginBonusViewModel : LoginBonusViewModelBase
{
	/// <summary>
	/// Texture of bonusBackground
	/// </summary>
	[SerializeField]
	private UITexture bonusBackgroundTexture;

	/// <summary>
	/// Texture of bonusTitle
	/// </summary>
	[SerializeField]
	private UITexture bonusBonusTitleTexture;

	/// <summary>
	/// Raises the after bind entity to view event.
	/// </summary>
	protected override void AfterBindEntityToView()
	{
		// Both textures resolve from the dictionary stored by the last bind. It is null after a
		// one-argument bind.
		UIUtil.TrySetTexture(bonusBackgroundTexture, assetDictionary, entity.BonusBackgroundTextureAssetCode);
		UIUtil.TrySetTexture(bonusBonusTitleTexture, assetDictionary, entity.BonusTitleTextureAssetCode);
	}
}
