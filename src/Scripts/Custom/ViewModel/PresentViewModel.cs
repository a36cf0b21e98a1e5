using System.Collections.Generic;
using System;
using UnityEngine;
using GameKit;

/// <summary>
/// Customized Present ViewModel
/// </summary>
/// \ingroup Custom_ViewModel
public class PresentViewModel : AbstractViewModel
{
	/// <summary>
	/// id label object
	/// </summary>
	[SerializeField]
	private UILabel Id;

	/// <summary>
	/// userId label object
	/// </summary>
	[SerializeField]
	private UILabel UserId;

	/// <summary>
	/// title label object
	/// </summary>
	[SerializeField]
	private UILabel Title;

	/// <summary>
	/// description label object
	/// </summary>
	[SerializeField]
	private UILabel Description;

	/// <summary>
	/// contentId label object
	/// </summary>
	[SerializeField]
	private UILabel ContentId;

	/// <summary>
	/// remaining time label object
	/// </summary>
	[SerializeField]
	private UILabel RemainingTime;
	
	/// <summary>
	/// ViewModel of Content
	/// </summary>
	[SerializeField]
	private ContentViewModel contentViewModel;

        /// <summary>
	/// Present to bind
	/// </summary>
	public Present Present { get; set; }

	/// <summary>
	/// Sets Present and AssetDictionary using the arguments.
	/// </summary>
	/// <param name="present">Present.</param>
	/// <param name="assetDictionary">Asset dictionary.</param>
    public void SetPresentAndAssetDictionary(Present present, Dictionary<string, Asset> assetDictionary) {
        // Present and dictionary are set before binding because BindDataToView reads the
        // properties, not these arguments.
        this.Present = present;
        AssetDictionary = assetDictionary;
        BindDataToView();
    }

	/// <summary>
	/// Binds data to view.
	/// </summary>
    public override void BindDataToView() {
        UIUtil.TrySetText(Id, this.Present.Id);
        UIUtil.TrySetText(UserId, this.Present.UserId);
		// RemainingSeconds becomes a seconds-only TimeSpan. For example, 3700 gives 1:01:40.
		UIUtil.TrySetText(RemainingTime, TextUtil.TimeSpanFormatRemainingTime(new TimeSpan(0, 0, this.Present.RemainingSeconds)));
        UIUtil.TrySetText(Description, this.Present.Description);
		Content content = this.Present.Content;
		// The title comes from the content's name via ContentUtil rather than from a field of the
		// present.
		UIUtil.TrySetText(Title, ContentUtil.GetContentName(content));
        // The nested content view is given the same dictionary as this view model.
        contentViewModel.BindEntityToView(AssetDictionary, this.Present.Content);
    }
}
