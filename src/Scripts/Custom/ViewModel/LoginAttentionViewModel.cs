using UnityEngine;
using GameKit;

/// <summary>
/// Login attention view model.
/// </summary>
/// \ingroup Custom_ViewModel
public class LoginAttentionViewModel : LoginAttentionViewModelBase
{
	/// <summary>
	/// The icon.
	/// </summary>
	[SerializeField]
	private UITexture icon;

	/// <summary>
	/// The background.
	/// </summary>
	[SerializeField]
	private UITexture background;

	/// <summary>
	/// Raises the after bind entity to view event.
	/// </summary>
	protected override void AfterBindEntityToView()
	{
		// Both textures are looked up by asset code in the dictionary from the last bind, which is
		// null when the one-argument overload was used.
		UIUtil.TrySetTexture(icon, assetDictionary, entity.IconAssetCode);
		UIUtil.TrySetTexture(background, assetDictionary, entity.BackgroundAssetCode);
	}
}
