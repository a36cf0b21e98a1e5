/*
 * One background time-type row. Initialize sets the lock sprite, button colour, label and click
 * action from three checks: whether the background has this time type, whether the user has
 * unlocked it and whether it is the current selection. OnClickSelect passes the row's background
 * and time type to the chosen action, or does nothing when none was set.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using GameKit;

public class BackgroundSelectTimeTypeScrollViewItem : MonoBehaviour
{
	// @file tClepoBGScrollViewitem_timezone.prefab
	#region serialize

	[SerializeField]
	UITexture icon; // @prefab m_sinpoTexture
	[SerializeField]
	UISprite lockSprite; // @prefab srt_Lock
	[SerializeField]
	UILabel timeTypeName; // @prefab lbl_Name
	[SerializeField]
	NavigationButton selectButton; // @prefab btn_Change

	#endregion

	#region field

	Background background;
	Background.TimeType timeType;
	Dictionary<string, Asset> assets;
	Action<Background, Background.TimeType> onSelect; // The method which recieve the timezone to select.

	#endregion

	#region register method

	public void Initialize(Background background, Background.TimeType timeType, UserBackground userBackgroud, int backgroundIdSelected, Background.TimeType timeTypeSelected, Dictionary<string, Asset> assets, Action<Background, Background.TimeType> onSelect)
	{
		this.background = background;
		this.timeType = timeType;
		this.assets = assets;

		UIUtil.TrySetTextureLazy(icon, assets, background.TimeTypeIconAssetCode(timeType));

		UIUtil.TrySetText(timeTypeName, Background.TimeTypeName(timeType));

		// Starts from the state for a time type the background lacks: lock shown, gray disabled
		// button; later branches overwrite it.
		UIUtil.TrySetActive(lockSprite, true);

		selectButton.ChangeButtonType(NavigationButton.ButtonType.SquareGray);
		selectButton.ChangeText(AppLocalization.Dictionary.BackgroundTimeTypeNotExistButtonTitle);
		selectButton.DisableButton();

		// The background has this time type: the button becomes an enabled white one whose action
		// sends an unlock-condition request and shows its dialog, unless the user checks below
		// change it.
		if (background.HasTimeType(timeType)) // 未開放
		{
			selectButton.ChangeButtonType(NavigationButton.ButtonType.SquareWhite);
			selectButton.ChangeText(AppLocalization.Dictionary.BackgroundTimeTypeNotHavingButtonTitle);
			selectButton.ChangeAudioType(PlayAudio.AudioType.None);
			selectButton.EnableButton();

			this.onSelect = (_background, _timeType) =>
			{
				var condition = new UnlockCondition();
				condition.TypeId = 8;
				UnlockConditionUtil.SendRequestAndShowDialog(condition, this.ParentController());
			};

			if (userBackgroud != null)
			{
				// Unlocked when it is the background's default time type or is listed in the
				// user's sub time types; the button then selects through the given onSelect.
				if (background.DefaultTimeType == timeType || userBackgroud.SubTimeTypes.Contains(timeType)) // 開放済み
				{
					UIUtil.TrySetActive(lockSprite, false);
					selectButton.ChangeButtonType(NavigationButton.ButtonType.SquareYellow);
					selectButton.ChangeText(AppLocalization.Dictionary.BackgroundTimeTypeSelectButtonTitle);
					selectButton.ChangeAudioType(PlayAudio.AudioType.OK);
					selectButton.EnableButton();

					this.onSelect = onSelect;

					// Matches the current selection: blue disabled button and a null action, so
					// clicking does nothing.
					if (background.Id == backgroundIdSelected && timeType == timeTypeSelected)
					{   // 設定済み
						selectButton.ChangeButtonType(NavigationButton.ButtonType.SquareBlue);
						selectButton.ChangeText(AppLocalization.Dictionary.BackgroundTimeTypeSelectedButtonTitle);
						selectButton.DisableButton();
						this.onSelect = null;
					}
				}
			}

		}
		else
		{
			// When the background lacks the time type, the lock is hidden and the gray disabled
			// button stays.
			UIUtil.TrySetActive(lockSprite, false);
		}
	}

	#endregion

	#region public method


	#endregion

	#region event handler

	public void OnClickSelect()
	{
		if (onSelect != null)
		{
			onSelect(background, timeType);
		}
	}

	#endregion
}
