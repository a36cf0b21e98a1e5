/*
 * Shows an anniversary's details and lets the user claim its participation bonus. onWillAppear
 * reads the id from the controller parameter and fetches the detail response before completing the
 * transition. onAppear binds that stored response to the view, and UpdateReceiveButton and
 * OnClickUrl read it again later. Claiming sends a receive request, switches the button to its
 * already-received state, fills the scroll view with the granted presents and shows a dialog.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// 記念日ページ: 記念日の案内とサイトへのリンク、参加ボーナスの受け取りと受け取ったボーナスの一覧
/// </summary>
public class AnniversarieController : AppPrefabController
{
	public class ParameterKey
	{
		public static readonly string AnniversarieId = "AnniversarieId";
	}

	[SerializeField]
	private AnniversarieViewModel viewModel;

	[SerializeField]
	private AnniversaryUserViewModelBase userViewModel;

	[SerializeField]
	private NavigationButton receiveButton;

	[SerializeField]
	private NavigationButton urlButton;

	[SerializeField]
	private ListScrollView scrollView;

	[SerializeField]
	private ContentViewModel scrollViewItemPrefab;

	private int anniversarieId;
	private AnniversarieDetailResponse response;

	public static string PrefabDirPath
	{
		get { return "Prefabs/Anniversarie"; }
	}

	public static string PrefabName
	{
		get { return "AnniversarieController"; }
	}

	protected override string BGMAssetCode
	{
		get { return PreloadAssetCodes.BGMMain; }
	}

	public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
	{
		// The id is kept in a field because OnClickReceive sends it again in the bonus request.
		anniversarieId = controllerParameter.GetValue<int>(ParameterKey.AnniversarieId);
		// completion is called only after the response is stored in the field that onAppear and
		// OnClickUrl read.
		CommunicateServerOnWillAppear(new AnniversarieDetailRequest(anniversarieId), (ServerResponse _response) =>
		{
			response = _response as AnniversarieDetailResponse;
			completion(ControllerTransitionStatus.Completed);
		}, completion);
	}

	public override void onAppear()
	{
		viewModel.BindEntityToView(response.AssetDictionary, response.Anniversary);

		// サイトが無い記念日はリンクを出さない
		UIUtil.TrySetActive(urlButton, !string.IsNullOrEmpty(response.Anniversary.Url));
		urlButton.ChangeText(response.Anniversary.UrlTitle);

		UpdateReceiveButton(response.AnniversaryUser);
	}

	// 参加済み(ボーナス受け取り済み)なら受け取りボタンを押せなくする
	private void UpdateReceiveButton(AnniversaryUser anniversaryUser)
	{
		// A non-null record means the bonus was already received, so the user view shows it and
		// the button becomes a gray disabled button. A null record gives a yellow, enabled receive
		// button.
		UIUtil.TrySetActive(userViewModel, anniversaryUser != null);
		if (anniversaryUser != null)
		{
			userViewModel.BindEntityToView(response.AssetDictionary, anniversaryUser);
			receiveButton.ChangeText(AppLocalization.Dictionary.EventAlreadyReceivedButtonTitle);
			receiveButton.ChangeButtonType(NavigationButton.ButtonType.BasicGray);
			receiveButton.DisableButton();
		}
		else
		{
			receiveButton.ChangeText(AppLocalization.Dictionary.EventReceiveButtonTitle);
			receiveButton.ChangeButtonType(NavigationButton.ButtonType.BasicYellow);
			receiveButton.EnableButton();
		}
	}

	public void OnClickReceive()
	{
		CommunicateServer(new AnniversaryReceiveBonusRequest(anniversarieId), (ServerResponse _response) =>
		{
			var receiveResponse = _response as AnniversaryReceiveBonusResponse;
			UpdateReceiveButton(receiveResponse.AnniversaryUser);

			// For each granted present, one item is instantiated under the scroll view and bound
			// to the present's content. Each item's widget is collected for scrollView.Initialize.
			var widgets = new List<UIWidget>();
			foreach (var present in receiveResponse.AnniversaryPresents)
			{
				var item = GameObjectUtil.CreateGameObject(scrollViewItemPrefab.gameObject, scrollView.gameObject);
				item.GetComponent<ContentViewModel>().BindEntityToView(receiveResponse.AssetDictionary, present.Content);
				widgets.Add(item.GetComponent<UIWidget>());
			}
			scrollView.Initialize(widgets);

			// A non-empty server message replaces the default localized text in the dialog.
			string message = AppLocalization.Dictionary.RookieMissionSendPresentListMessage;
			if (!string.IsNullOrEmpty(receiveResponse.AppMessage))
			{
				message = receiveResponse.AppMessage;
			}
			ShowDialogView(message);
		});
	}

	public void OnClickUrl()
	{
		// Opens the URL from the detail response stored in onWillAppear.
		Service<BrowserService>.SharedInstance.OpenURL(response.Anniversary.Url);
	}
}
