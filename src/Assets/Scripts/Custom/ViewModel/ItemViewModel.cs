using UnityEngine;
using GameKit;

/// <summary>
/// Customized Item ViewModel
/// </summary>
/// \ingroup Custom_ViewModel
public class ItemViewModel : ItemViewModelBase
{
	/// <summary>
	/// Item Sprite
	/// </summary>
	[SerializeField]
	private UISprite itemSprite;

	/// <summary>
	/// Raises the after bind entity to view event.
	/// </summary>
	protected override void AfterBindEntityToView ()
	{
		// The label is activated before either branch writes to it, so both the expiry text and
		// the no-expiry text are shown.
		UIUtil.TrySetActive(EndedAt, true);

		if (entity.HasExpirationDate()) {
			// Date and time are formatted separately and joined with one space before going into
			// the localized format.
			string expirationDate = TextUtil.DateTimeFormatYYYYMMddZeroSuppress(entity.EndedAt) + " " + TextUtil.DateTimeFormatHHmmZeroFill(entity.EndedAt);
			UIUtil.TrySetText(EndedAt, string.Format(AppLocalization.Dictionary.ItemExpiredAtFormat, expirationDate));
		} else {
			UIUtil.TrySetText(EndedAt, AppLocalization.Dictionary.ItemUnexpiredLabel);
		}

		// The sprite is optional and is only updated when it is assigned.
		if (itemSprite != null) {
			itemSprite.spriteName = entity.SpriteName;
		}
	}
}
