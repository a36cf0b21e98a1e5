/*
 * Scroll item for one collab event mission that works out cleared and received state from the user
 * data and sets the icon and button from it. A cleared mission shows the cleared icon with either
 * a disabled already-received button or an enabled receive button. A mission that is not cleared
 * shows the not-cleared icon and an enabled white button labelled by mission type. UpdateView must
 * run before a click, because IsCleared reads the user data it stores for missions that are not
 * install-type.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class CollaboEventMissionScrollViewItem : MonoBehaviour
{
	[SerializeField]
	CollaboEventMissionViewModel viewModel;
	[SerializeField]
	UITexture icon;
	[SerializeField]
	NavigationButton receiveButton;

	CollaboEvent collaboEvent;
	CollaboEventMission collaboEventMission;
	CollaboEventUser collaboEventUser;
	Dictionary<string, Asset> assetDictionary;
	Action<bool> onClickReceive;

	public CollaboEventMission CollaboEventMission
	{
		get { return collaboEventMission; }
	}

	/// <summary>
	/// Install missions are checked against the device on every read. Other missions count as
	/// cleared only with an entry of true in MissionAchievementStatusMap; a missing id counts as
	/// not cleared.
	/// </summary>
	public bool IsCleared
	{
		get
		{
			var result = true;

			// インストールの場合（URLスキーマが有れば条件を満たす）
			if (collaboEventMission.Type == CollaboEventMission.MissionType.InstallApp)
			{
				return NativeUtil.CheckInstalled(collaboEvent.UrlSchema, collaboEvent.PackageName);
			}

			return collaboEventUser.MissionAchievementStatusMap.ContainsKey(collaboEventMission.Id) && collaboEventUser.MissionAchievementStatusMap[collaboEventMission.Id] == result;
		}
	}

	/// <summary>
	/// A mission with a reward URI always reads as not received, so its receive button stays
	/// enabled.
	/// </summary>
	public bool IsReceived
	{
		get
		{
			var result = true;
			// タイトルへ戻るURLを持っている場合は一度に受け取りが完了するので報酬済み（アプリ内で一度選択している場合）の判定を行うと進めなくなる
			if (String.IsNullOrEmpty(collaboEventMission.RewardUri))
			{
				return collaboEventUser.ReceivedBonusMap.ContainsKey(collaboEventMission.Id) && collaboEventUser.ReceivedBonusMap[collaboEventMission.Id] == result;
			}
			else
			{
				return false;
			}
		}
	}

	public void Initialize(CollaboEvent collaboEvent, CollaboEventMission collaboEventMission, Dictionary<string, Asset> assetDictionary, Action<bool> onClickReceive)
	{
		this.collaboEvent = collaboEvent;
		this.collaboEventMission = collaboEventMission;
		this.assetDictionary = assetDictionary;
		this.onClickReceive = onClickReceive;
		viewModel.BindEntityToView(assetDictionary, collaboEventMission);
	}

	public void UpdateView(CollaboEventUser collaboEventUser)
	{
		this.collaboEventUser = collaboEventUser;
		if (IsCleared)
		{
			UIUtil.TrySetTexture(icon, assetDictionary, collaboEventMission.IconClearedAssetCode);
			if (IsReceived)
			{
				receiveButton.ChangeText(AppLocalization.Dictionary.EventAlreadyReceivedButtonTitle);
				receiveButton.ChangeButtonType(NavigationButton.ButtonType.SmallBlue);
				receiveButton.DisableButton();
			}
			else
			{
				if (String.IsNullOrEmpty(collaboEventMission.RewardUri))
				{
					receiveButton.ChangeText(AppLocalization.Dictionary.EventReceiveButtonTitle);
				}
				else
				{
					// For missions with a reward URI, the button text names the other app, using
					// the event's short app name.
					receiveButton.ChangeText(string.Format(AppLocalization.Dictionary.CollaboEventMissionReceiveReward, collaboEvent.AppShortName));
				}
				receiveButton.ChangeButtonType(NavigationButton.ButtonType.SmallYellow);
				receiveButton.EnableButton();
			}
		}
		else
		{
			UIUtil.TrySetTexture(icon, assetDictionary, collaboEventMission.IconNotClearedAssetCode);
			// Any other mission type keeps the text the button already had.
			switch (collaboEventMission.Type)
			{
				case CollaboEventMission.MissionType.InstallApp:
					receiveButton.ChangeText(AppLocalization.Dictionary.CollaboEventMissionGoToInstall);
					break;
				case CollaboEventMission.MissionType.QuestCompleteRate:
					receiveButton.ChangeText(AppLocalization.Dictionary.CollaboEventMissionGoQuest);
					break;
				case CollaboEventMission.MissionType.RoadCompleteRate:
					receiveButton.ChangeText(AppLocalization.Dictionary.CollaboEventMissionGoCard);
					break;
			}
			receiveButton.ChangeButtonType(NavigationButton.ButtonType.SmallWhite);
			receiveButton.EnableButton();
		}
	}

	public void OnClickReceive()
	{
		if (onClickReceive != null)
		{
			// IsCleared is evaluated again at click time, so an install made after the last
			// UpdateView already counts.
			onClickReceive(IsCleared);
		}
	}
}
