/*
 * Shows a collaboration event's presents with a received stamp on each slot, and lets the player
 * claim the first present that is achieved but not yet received. onWillAppear loads the presents
 * and the user state. UpdateView binds presents to the fixed slots, and UpdatePresentButton then
 * picks the claimable present. OnClickReceive sends the claim, swaps in the returned user state,
 * shows a dialog and refreshes the view when the dialog closes.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class SpecialCMTopController : AppPrefabController
{
	public class ParameterKey
	{
		public static readonly string CollaboEventId = "CollaboEventId";
	}

	[SerializeField]
	private CollaboEventViewModel viewModel;

	[SerializeField]
	private List<ContentViewModel> contentViewModels;

	[SerializeField]
	private NavigationButton receiveButton;

	[SerializeField]
	private IconBadge iconBadge;

	CollaboEventPresentsResponse response;
	/// <summary>
	/// The present the receive button will claim. It is null when none qualifies, which makes
	/// OnClickReceive do nothing.
	/// </summary>
	CollaboEventPresent receivablePresent;
	/// <summary>
	/// Replaced by the server's user after each claim, so UpdateView reads the latest achievement
	/// and received maps.
	/// </summary>
	CollaboEventUser collaboEventUser;

	// get prefab
	public static string PrefabDirPath
	{
		get { return "Prefabs/Special"; }
	}

	public static string PrefabName
	{
		get { return "SpecialCMTopController"; }
	}

	// asset
	public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
	{
		int collaboEventId = controllerParameter.GetValue<int>(ParameterKey.CollaboEventId);
		var request = new CollaboEventPresentsRequest(collaboEventId);
		CommunicateServerOnWillAppear(request, (responseData) => {
			response = responseData as CollaboEventPresentsResponse;
			collaboEventUser = response.CollaboEventUser;
			completion(ControllerTransitionStatus.Completed);
		}, completion);
	}

	public override void onAppear()
	{
		UpdateView();
	}

	private void UpdateView()
	{
		var isReceived = true;
		viewModel.BindEntityToView(response.AssetDictionary, response.CollaboEvent);

		// Slots beyond the number of presents are hidden, and presents beyond the number of slots
		// are not shown.
		for(int i = 0; i < contentViewModels.Count; i++)
		{
			if (response.CollaboEventPresents.Count > i)
			{
				contentViewModels[i].gameObject.SetActive(true);
				var present = response.CollaboEventPresents[i];
				// A present is stamped only when the received map has its id with the value true;
				// a missing key counts as not received.
				var isAchievement = collaboEventUser.ReceivedBonusMap.ContainsKey(present.Id) && collaboEventUser.ReceivedBonusMap[present.Id] == isReceived;
				contentViewModels[i].BindEntityToView(response.AssetDictionary, present.Content);
				contentViewModels[i].gameObject.GetComponent<GetStamp>().Initialize(isAchievement);
			}
			else
			{
				contentViewModels[i].gameObject.SetActive(false);
			}
		}

		UpdatePresentButton();
	}

	private void UpdatePresentButton()
	{
		// The value true that both map lookups below are compared with.
		var isAchievemntable = true;
		receivablePresent = null;
		foreach(var collaboEventPresent in response.CollaboEventPresents)
		{
			var isAchievement = collaboEventUser.AchievementStatusMap.ContainsKey(collaboEventPresent.Id) && collaboEventUser.AchievementStatusMap[collaboEventPresent.Id] == isAchievemntable;
			var isReceived = collaboEventUser.ReceivedBonusMap.ContainsKey(collaboEventPresent.Id) && collaboEventUser.ReceivedBonusMap[collaboEventPresent.Id] == isAchievemntable;
			// Picks the first present in response order that is achieved and not received.
			// Example: for presents A, B and C, where A is received and B and C are achieved but
			// not received, B is picked.
			if(isAchievement == true && isReceived == false)
			{
				receivablePresent = collaboEventPresent;
				break;
			}
		}

		if (receivablePresent != null)
		{
			// The badge shows 1 because only one claimable present is picked per update, even when
			// several qualify.
			iconBadge.Text = "1";
			receiveButton.EnableButton();
			receiveButton.ChangeButtonType(NavigationButton.ButtonType.BasicYellow);
		}
		else
		{
			iconBadge.Text = String.Empty;
			receiveButton.DisableButton();
			receiveButton.ChangeButtonType(NavigationButton.ButtonType.BasicGray);
		}
	}

	public void OnClickReceive()
	{
		if (receivablePresent == null)
		{
			return;
		}
		
		// Claims by event id and present id. Only the user state is replaced afterwards; response
		// is not fetched again.
		var request = new CollaboEventReceiveBonusRequest(response.CollaboEvent.Id, receivablePresent.Id);
		CommunicateServer(request, (responseData) => {
			var receiveResponse = responseData as CollaboEventReceiveBonusResponse;
			collaboEventUser = receiveResponse.CollaboEventUser;

			var title = AppLocalization.Dictionary.LoginBonusDialogTitleFormat;
			var message = AppLocalization.Dictionary.LoginBonusDialogMessage;
			if(!string.IsNullOrEmpty(receiveResponse.AppMessage)) {
				message = receiveResponse.AppMessage;
			}

			var dialog = PresentModalView<ContentReceivedDialogView>(ContentReceivedDialogView.Prefab, true, true);
			// receivablePresent is still the claimed present here, because UpdateView, which
			// resets it, runs only after the dialog closes.
			dialog.Initialize(response.AssetDictionary, receivablePresent.Content, title, message);
			// Running UpdateView again selects the next claimable present, if there is one.
			dialog.AddOnCloseDelegate((_layer) => {
				UpdateView();
			});
		});
	}
}
