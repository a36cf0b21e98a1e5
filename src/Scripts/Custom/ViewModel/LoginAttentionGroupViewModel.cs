using UnityEngine;
using GameKit;

/// <summary>
/// Login attention group view model.
/// </summary>
/// \ingroup Custom_ViewModel
public class LoginAttentionGroupViewModel : LoginAttentionGroupViewModelBase
{
	/// <summary>
	/// The background texture.
	/// </summary>
	[SerializeField]
	private UITexture backgroundTexture;

	/// <summary>
	/// Raises the after bind entity to view event.
	/// </summary>
	protected override void AfterBindEntityToView()
	{
		// Uses the lazy texture setter with the stored dictionary, which may be null after a
		// one-argument bind.
		UIUtil.TrySetTextureLazy(backgroundTexture, assetDictionary, entity.BackgroundTextureAssetCode);
	}
}
