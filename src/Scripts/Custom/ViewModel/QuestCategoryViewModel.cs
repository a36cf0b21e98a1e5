using System.Collections.Generic;
using UnityEngine;
using GameKit;

/// <summary>
/// Customized QuestCategory ViewModel
/// </summary>
/// \ingroup Custom_ViewModel
public class QuestCategoryViewModel : MonoBehaviour
{
	/// <summary>
	/// card Id
	/// </summary>
	[SerializeField]
	private UILabel id;

	/// <summary>
	/// card Name
	/// </summary>
	[SerializeField]
	private UILabel name;

	/// <summary>
	/// card description
	/// </summary>
	[SerializeField]
	private UILabel description;
	
	/// <summary>
	/// card task completion rate
	/// </summary>
	[SerializeField]
	private UILabel missionsCompletionRate;
	
	/// <summary>
	/// card event completion rate
	/// </summary>
	[SerializeField]
	private UILabel eventsCompletionRate;

	/// <summary>
	/// card quest completion rate
	/// </summary>
	[SerializeField]
	private UILabel questsCompletionRate;

	/// <summary>
	/// card front Texture (foreground)
	/// </summary>
	public UITexture FrontTexture;

	/// <summary>
	/// card background Texture
	/// </summary>
	public UITexture BackgroundTexture;

	/// <summary>
	/// card icon of its completion status
	/// </summary>
	public UISprite Icon;

	/// <summary>
	/// icon identifier
	/// </summary>
	private class IconSpriteName
	{
		/// <summary>
		/// Icon name indicating quest completion status is "New".
		/// </summary>
		public static readonly string New = "new";

		/// <summary>
		/// Icon name indicating quest completion status is "Clear".
		/// </summary>
		public static readonly string Clear = "Clear";

		/// <summary>
		/// Icon name indicating quest completion status is "Perfect".
		/// </summary>
		public static readonly string Perfect = "Perfect";
	}

	/// <summary>
	/// A dictionary of assets. Key is an asset code, value is an asset object.
	/// </summary>
	public Dictionary<string, Asset> AssetDictionary { get; set; }

	/// <summary>
	/// A QuestCategory instance.
	/// </summary>
	public QuestCategory QuestCategory { get; set; }

	/// <summary>
	/// A UserQuestCategory instance.
	/// </summary>
	public UserQuestCategory UserQuestCategory { get; set; }

	/// <summary>
	/// Set a questCategory as entity and bind data or solve relevant assets.
	/// </summary>
	/// <param name="questCategory">A questCategory entity.</param>
	/// <param name="assetDictionary">A dictionary of assets.</param>
	public void SetQuestCategory(QuestCategory questCategory, Dictionary<string, Asset> assetDictionary)
	{
		// With no user category, the icon and completion rates are left unchanged, and only texts
		// and the background texture are bound.
		SetQuestCategoryAndUserQuestCategory(questCategory, null, assetDictionary);
	}
	
	/// <summary>
	/// Set a questCategory and userQuestCategory as entities and bind data or solve relevant assets.
	/// </summary>
	/// <param name="questCategory">A questCategory entity.</param>
	/// <param name="userQuestCategory">A userQuestCategory entity.</param>
	public void SetQuestCategoryAndUserQuestCategory(QuestCategory questCategory, UserQuestCategory userQuestCategory, Dictionary<string, Asset> assetDictionary)
	{
		// All three are stored first because BindEntityToView reads these properties rather than
		// the arguments.
		this.QuestCategory = questCategory;
		this.UserQuestCategory = userQuestCategory;
		AssetDictionary = assetDictionary;
		BindEntityToView();
	}

	private void BindEntityToView()
	{
		// Texts are written only when a category is given. Otherwise the labels keep their
		// previous values.
		if (this.QuestCategory != null) {
			UIUtil.TrySetText(this.id, this.QuestCategory.Id);
			UIUtil.TrySetText(this.name, this.QuestCategory.Name);
			UIUtil.TrySetText(this.description, this.QuestCategory.Description);
		}

		if (this.UserQuestCategory != null)
		{
			// The icon is shown only when the quest completion rate is 0 and hidden for any other
			// rate.
			UIUtil.TrySetActive(this.Icon, IsNew);
			// Each rate is written with a percent sign. Missions and events do not affect the
			// icon.
			SetRateWithSuffix(missionsCompletionRate, this.UserQuestCategory.MissionsCompletionRate);
			SetRateWithSuffix(eventsCompletionRate, this.UserQuestCategory.EventsCompletionRate);
			SetRateWithSuffix(questsCompletionRate, this.UserQuestCategory.QuestsCompletionRate);

			// set Texture only when AssetDictionary is not null
			if (AssetDictionary != null) {
				// The front texture is loaded only on this path, when a user category is present.
				UIUtil.TrySetTexture(this.FrontTexture, AssetDictionary, this.QuestCategory.FrontTextureAssetCode);
				UIUtil.TrySetTexture(this.BackgroundTexture, AssetDictionary, this.QuestCategory.BackgroundTextureAssetCode);
			}
		}
		else if (AssetDictionary != null)
		{
			// Without a user category only the background is set, and the front texture keeps
			// whatever it showed before.
			UIUtil.TrySetTexture(this.BackgroundTexture, AssetDictionary, this.QuestCategory.BackgroundTextureAssetCode);
		}
	}

	/// <summary>
	/// Returns true if this quest category is new.
	/// </summary>
	public bool IsNew {
		get {
			// Only the quest completion rate counts: a category with missions done but a quest
			// rate of 0 is still new.
			return this.UserQuestCategory != null && this.UserQuestCategory.QuestsCompletionRate == 0;
		}
	}

	/// <summary>
	/// Set a rate text with suffix.
	/// </summary>
	private void SetRateWithSuffix(UILabel label, int rate)
	{
		// For example, a rate of 75 is shown as "75%". No rounding or clamping is applied.
		label.SetText(rate.ToString() + "%");
	}
}
