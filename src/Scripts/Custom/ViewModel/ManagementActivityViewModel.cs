using System;
using UnityEngine;
using GameKit;

/// <summary>
/// Customized ManagementActivity ViewModel
/// </summary>
/// \ingroup Custom_ViewModel
public class ManagementActivityViewModel : ManagementActivityViewModelBase
{
	/// <summary>
	/// Label of time
	/// </summary>
	[SerializeField]
	private UILabel time;

	/// <summary>
	/// Label of status
	/// </summary>
	[SerializeField]
	private UILabel status;
	
	/// <summary>
	/// Background Texture
	/// </summary>
	[SerializeField]
	private UITexture backgroundTexture;

	/// <summary>
	/// Raises the after bind entity to view event.
	/// </summary>
	protected override void AfterBindEntityToView()
	{
		// Minute is turned into a TimeSpan before formatting. For example, 90 gives 1:30:00.
		UIUtil.TrySetText(time, TextUtil.TimeSpanFormatHMWithUnit(TimeSpan.FromMinutes(entity.Minute)));
		// Only the normal status text is shown.
		UIUtil.TrySetText(status, entity.NormalStatus);
		// The texture comes from the stored dictionary, which is null after a one-argument bind.
		UIUtil.TrySetTexture(backgroundTexture, assetDictionary, entity.BackgroundTextureAssetCode);
	}
}
