using UnityEngine;
using GameKit;

/// <summary>
/// Customized Pagination ViewModel
/// </summary>
/// \ingroup Custom_ViewModel
public class PaginationViewModel : PaginationViewModelBase
{
	/// <summary>
	/// Label of current page in total pages.
	/// </summary>
	[SerializeField]
	private UILabel CurrentPageInTotal;

	/// <summary>
	/// Raises the after bind entity to view event.
	/// </summary>
	protected override void AfterBindEntityToView()
	{
		// A total of zero is shown as page 1 of 1, so an empty list still reads as a single page.
		if (entity.TotalPages == 0) {
			UIUtil.TrySetText(CurrentPageInTotal, string.Format(AppLocalization.Dictionary.CharacterCardListPageFormat, 1, 1));
		} else {
			UIUtil.TrySetText(CurrentPageInTotal, string.Format(AppLocalization.Dictionary.CharacterCardListPageFormat, entity.CurrentPage, entity.TotalPages));
		}
	}
}
