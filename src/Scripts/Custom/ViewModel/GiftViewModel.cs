using UnityEngine;

/// <summary>
/// Customized Gift ViewModel
/// </summary>
/// \ingroup Custom_ViewModel
public class GiftViewModel : GiftViewModelBase
{
	/// <summary>
	/// Sprite of GiftType
	/// </summary>
	[SerializeField]
	private UISprite GiftTypeSprite;
	
	/// <summary>
	/// Content ViewModel
	/// </summary>
	[SerializeField]
	private ContentViewModel contentViewModel;

	/// <summary>
	/// Raises the after bind entity to view event.
	/// </summary>
	protected override void AfterBindEntityToView()
	{
		// Starts with the normal icon so that any Type not listed in the switch still gets a
		// sprite.
		string iconSpriteName = "icon_present_normal";
		switch (entity.Type) {
			case Gift.GiftType.Normal:
				iconSpriteName = "icon_present_normal";
				break;
			case Gift.GiftType.Gold:
				iconSpriteName = "icon_present_rea";
				break;
		}
		// The sprite is optional, and the computed name is dropped when it is not assigned.
		if (GiftTypeSprite != null) {
			GiftTypeSprite.spriteName = iconSpriteName;
		}
			
		if (contentViewModel != null) {
			// The nested view gets this view model's dictionary, which is null when the
			// one-argument bind was used.
			contentViewModel.BindEntityToView(assetDictionary, entity.Content);
		}
	}
}
