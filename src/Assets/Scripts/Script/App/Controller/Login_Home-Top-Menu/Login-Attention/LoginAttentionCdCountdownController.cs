/*
 * Shows one CD countdown login attention, loaded from the server by the id passed in, with its
 * song title list, an optional watchword entry, two external link buttons, and arrows for stepping
 * through the published attentions. onWillAppear stores the response before the transition
 * completes, and onAppear and every handler read from it. The arrows reopen this same controller
 * with the neighbouring id rather than updating in place.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoginAttentionCdCountdownController : AppPrefabController
{
	public class ParameterKey
	{
		public static readonly string LoginAttentionId = "LoginAttentionId";
	}

	[SerializeField]
	LoginAttentionGroupViewModel loginAttentionGroupViewModel;
	[SerializeField]
	LoginAttentionViewModel loginAttentionViewModel;
	[SerializeField]
	ListScrollView scrollView;
	[SerializeField]
	TextViewModel scrollViewItemPrefab;
	[SerializeField]
	NavigationButton watchwordButton;
	[SerializeField]
	ExternalURLButton externalURLButton1;
	[SerializeField]
	ExternalURLButton externalURLButton2;
	[SerializeField]
	ArrowButton arrowButton;

	LoginAttentionCdCountdownResponse response;

	public static string PrefabDirPath
	{
		get
		{
			return "Prefabs/LoginAttention";
		}
	}

	public static string PrefabName
	{
		get
		{
			return "LoginAttentionCdCountdownController";
		}
	}

	protected override string BGMAssetCode
	{
		get
		{
			return PreloadAssetCodes.BGMMain;
		}
	}

	#region IController implementation

	public override void onWillAppear(GameKit.ControllerParameter controllerParameter, Action<GameKit.IControllerTransitionStatus> completion)
	{
		var loginAttentionId = controllerParameter.GetValue<int>(ParameterKey.LoginAttentionId);

		var request = new LoginAttentionCdCountdownRequest(loginAttentionId);
		// completion is handed to the request helper as well, besides being called here after the
		// response is stored.
		CommunicateServerOnWillAppear(request, _response =>
		{
			response = _response as LoginAttentionCdCountdownResponse;
			completion(GameKit.ControllerTransitionStatus.Completed);
		}, completion);
	}

	public override void onAppear()
	{
		loginAttentionGroupViewModel.BindEntityToView(response.AssetDictionary, response.LoginAttentionGroup);
		loginAttentionViewModel.BindEntityToView(response.AssetDictionary, response.LoginAttentionCdCountdown);
		InitializeWatchwordButton();
		externalURLButton1.Initialize(response.LoginAttentionCdCountdown.ExternalURLButtonText1, response.LoginAttentionCdCountdown.ExternalURL1);
		externalURLButton2.Initialize(response.LoginAttentionCdCountdown.ExternalURLButtonText2, response.LoginAttentionCdCountdown.ExternalURL2);
		SetupScrollView();

		// The arrows appear only when a published list exists; the current position is the index
		// of this attention's id in that list.
		if (ListUtil.IsNullOrEmpty(response.PublishedLoginAttentionIds))
		{
			// 隣の画面への矢印ボタンを隠す
			GameKit.UIUtil.TrySetActive(arrowButton, false);
		}
		else
		{
			GameKit.UIUtil.TrySetActive(arrowButton, true);
			arrowButton.Initialize(OnClickPrev, OnClickNext);
			arrowButton.UpdateByIndex(response.PublishedLoginAttentionIds.IndexOf(response.LoginAttention.Id), response.PublishedLoginAttentionIds.Count);
		}
	}

	/// <summary>
	/// A BGM code from the server takes precedence; a null or empty one falls back to the base
	/// class, which uses BGMMain.
	/// </summary>
	public override void PlayBGM()
	{
		if (string.IsNullOrEmpty(response.BgmAssetCode))
		{
			base.PlayBGM();
		}
		else
		{
			CommonAudioPlayer.PlayBGM(response.BgmAssetCode, 1f, true);
		}
	}

	#endregion

	/// <summary>
	/// One text item per song title, each created under this controller's game object; no item is
	/// passed as the one to center.
	/// </summary>
	void SetupScrollView()
	{
		var widgetList = new List<UIWidget>();
		foreach (var songTitle in response.LoginAttentionCdCountdown.SongTitles)
		{
			TextViewModel item = CreateScrollViewItem(songTitle);
			widgetList.Add(item.GetComponent<UIWidget>());
		}
		scrollView.Initialize(widgetList, null);
	}

	TextViewModel CreateScrollViewItem(string songTitle)
	{
		GameObject itemPrefab = scrollViewItemPrefab.gameObject;
		GameObject itemObject = GameKit.GameObjectUtil.CreateGameObject(itemPrefab, gameObject);

		TextViewModel item = ComponentUtil.GetComponent<TextViewModel>(itemObject);
		item.Text = songTitle;
		return item;
	}

	/// <summary>
	/// Hidden first, and shown only when both the watchword and its URL are non-empty.
	/// </summary>
	void InitializeWatchwordButton()
	{
		GameKit.UIUtil.TrySetActive(watchwordButton, false);

		if (string.IsNullOrEmpty(response.LoginAttentionCdCountdown.Watchword)
		    || string.IsNullOrEmpty(response.LoginAttentionCdCountdown.WatchwordURL))
		{
			return;
		}

		GameKit.UIUtil.TrySetActive(watchwordButton, true);
	}

	public void OnClickPlayList()
	{
		var parameter = CreateControllerParameterAddedReturnAction(null);
		parameter.Add(LoginAttentionPlayListController.ParameterKey.LoginAttentionId, response.LoginAttentionCdCountdown.Id);
		AppApplication.SwitchController<LoginAttentionPlayListController>(parameter);
	}

	/// <summary>
	/// When available, opens an input that starts empty. The entered text must equal the watchword
	/// exactly to open its URL and close the input; a wrong entry shows an error and leaves the
	/// input open. When unavailable, the message supplied by the server is shown instead.
	/// </summary>
	public void OnClickWatchword()
	{
		if (response.LoginAttentionCdCountdown.IsWatchwordAvailable)
		{
			var inputWatchWordView = this.PresentModalView<InputWatchWordView>(InputWatchWordView.Prefab, true);
			inputWatchWordView.Initialize(string.Empty, _value =>
			{
				if (_value == response.LoginAttentionCdCountdown.Watchword)
				{
					GameKit.Service<BrowserService>.SharedInstance.OpenURL(response.LoginAttentionCdCountdown.WatchwordURL, null, false);
					inputWatchWordView.Close();
				}
				else
				{
					ShowDialogView(AppLocalization.Dictionary.WatchwordIsWrongMessage, AppLocalization.Dictionary.WatchwordButtonText);
				}
			});
		}
		else
		{
			ShowDialogView(response.LoginAttentionCdCountdown.WatchWordUnavailableMessage, AppLocalization.Dictionary.WatchwordButtonText);
		}
	}

	public void OnClickNext()
	{
		// Example: ids [5, 8, 9] with current 8 give index 2; at 9 they give 3, which
		// LoadLoginAttentionByIndex ignores. If the current id is absent, IndexOf returns -1, so
		// next loads index 0 and prev does nothing.
		var newIndex = response.PublishedLoginAttentionIds.IndexOf(response.LoginAttention.Id) + 1;
		LoadLoginAttentionByIndex(newIndex);
	}

	public void OnClickPrev()
	{
		var newIndex = response.PublishedLoginAttentionIds.IndexOf(response.LoginAttention.Id) - 1;
		LoadLoginAttentionByIndex(newIndex);
	}

	/// <summary>
	/// Out-of-range indexes are ignored, so the arrows do nothing at either end of the list.
	/// </summary>
	void LoadLoginAttentionByIndex(int index)
	{
		if (ListUtil.IsIndexInside(response.PublishedLoginAttentionIds, index))
		{
			var parameter = new GameKit.ControllerParameter
			{
				{ LoginAttentionCdCountdownController.ParameterKey.LoginAttentionId, response.PublishedLoginAttentionIds[index] }
			};
			AppApplication.SwitchController<LoginAttentionCdCountdownController>(parameter);
		}
	}
}
