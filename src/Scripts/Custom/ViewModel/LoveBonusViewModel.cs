using UnityEngine;
using GameKit;

/// <summary>
/// Customized Love Bonus ViewModel
/// </summary>
/// \ingroup Custom_ViewModel
public class LoveBonusViewModel : LoveBonusViewModelBase
{
	/// <summary>
	/// Requirement Label
	/// </summary>
	[SerializeField]
	private UILabel requirement;
	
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
		// Rank is inserted into the localized format string.
		UIUtil.TrySetText(requirement, string.Format(AppLocalization.Dictionary.CharacterLoveRankBonusMessage, entity.Rank));
		// Uses the one-argument bind, so the content receives no asset dictionary.
		// contentViewModel is called directly and must be assigned.
		contentViewModel.BindEntityToView(entity.Content);
	}
}
