/*
 * Shows a group of CD countdown login attentions as pages of up to four entries in a centering
 * scroll view, loaded from the server by group id. The optional attention id decides which page
 * starts centered. Tapping a published entry opens its detail screen, and the arrows page the
 * scroll view, their state following the centered page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoginAttentionGroupCdCountdownController : AppPrefabController
{
	public class ParameterKey
	{
		public static readonly string LoginAttentionGroupId = "LoginAttentionGroupId";
		public static readonly string LoginAttentionId = "LoginAttentionId";
	}

	[SerializeField]
	LoginAttentionGroupViewModel loginAttentionGroupViewModel;
	[SerializeField]
	LimitedCenteringScrollView scrollView;
	[SerializeField]
	LoginAttentionCdListViewItem scrollViewItemPrefab;
	[SerializeField]
	ArrowButton arrowButton;
	[SerializeField]
	ExternalURLButton externalURLButton;

	LoginAttentionGroupCdCountdownResponse response;
	int paramLoginAttentionId;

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
			return "LoginAttentionGroupCdCountdownController";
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
		var loginAttentionGroupId = controllerParameter.GetValue<int>(ParameterKey.LoginAttentionGroupId);
		// Used only to choose the starting page in SetupScrollView; an id that matches no entry
		// leaves no page pre-centered.
		paramLoginAttentionId = controllerParameter.GetValue<int>(ParameterKey.LoginAttentionId);

		var request = new LoginAttentionGroupCdCountdownRequest(loginAttentionGroupId);
		CommunicateServerOnWillAppear(request, _response =>
		{
			response = _response as LoginAttentionGroupCdCountdownResponse;
			completion(GameKit.ControllerTransitionStatus.Completed);
		}, completion);
	}

	public override void onAppear()
	{
		GameKit.UIUtil.TrySetTexture(backgroundTexture, response.AssetDictionary, response.BackgroundAssetCode);
		loginAttentionGroupViewModel.BindEntityToView(response.AssetDictionary, response.LoginAttentionGroup);
		externalURLButton.Initialize(response.LoginAttentionGroupCdCountdown.ExternalURLButtonText, response.LoginAttentionGroupCdCountdown.ExternalURL);
		SetupScrollView();
		arrowButton.Initialize(() => scrollView.PagingPrevious(), () => scrollView.PagingNext());
	}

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
	/// Splits the attentions into pages of four with the 1-based counter i, closing a page whenever
	/// i is a multiple of 4 and once more for any remainder. Example: 10 entries with the target
	/// sixth give pages 1–4, 5–8 and 9–10, and the second page is centered. isFindItemList stays
	/// true after the match, so the null check keeps the first matching page.
	/// </summary>
	void SetupScrollView()
	{
		var widgetList = new List<UIWidget>();

		bool isFindItemList = false;
		UIWidget foundWidget = null;

		var loginAttentions = new List<LoginAttention>();

		int i = 1;
		foreach(var loginAttention in response.LoginAttentions)
		{
			loginAttentions.Add(loginAttention);
			if (loginAttention.Id == paramLoginAttentionId)
			{
				isFindItemList = true;
			}

			if (i % 4 == 0)
			{
				var item = CreateScrollViewItem(loginAttentions);
				var itemWidget = item.GetComponent<UIWidget>();
				widgetList.Add(itemWidget);

				// 一度だけ最初に見つかったウィジェットを設定
				if (foundWidget == null && isFindItemList)
				{
					foundWidget = itemWidget;
				}
				loginAttentions.Clear();
			}
			i++;
		}

		// 残った分にアイテムをいれる
		if (!ListUtil.IsNullOrEmpty(loginAttentions))
		{
			var item = CreateScrollViewItem(loginAttentions);
			var itemWidget = item.GetComponent<UIWidget>();
			widgetList.Add(itemWidget);

			// 一度だけ最初に見つかったウィジェットを設定
			if (foundWidget == null && isFindItemList)
			{
				foundWidget = itemWidget;
			}
		}

		scrollView.Initialize(widgetList, foundWidget);
		scrollView.OnChangeScrollPosition += _rect =>
		{
			// サイズ更新後に矢印ボタンも更新
			arrowButton.UpdateByIndex(scrollView.CurrentCenterItemIndex, widgetList.Count);
		};
	}

	LoginAttentionCdListViewItem CreateScrollViewItem(List<LoginAttention> loginAttentions)
	{
		GameObject itemPrefab = scrollViewItemPrefab.gameObject;
		GameObject itemObject = GameKit.GameObjectUtil.CreateGameObject(itemPrefab, gameObject);

		LoginAttentionCdListViewItem item = ComponentUtil.GetComponent<LoginAttentionCdListViewItem>(itemObject);
		item.Initialize(loginAttentions, response.AssetDictionary, SwitchLoginAttentionDetail);
		return item;
	}

	/// <summary>
	/// Taps on unpublished entries are ignored. The return parameter carries the tapped id under
	/// this controller's LoginAttentionId key, the key onWillAppear reads to choose the centered
	/// page.
	/// </summary>
	void SwitchLoginAttentionDetail(LoginAttention loginAttention)
	{
		if (!loginAttention.IsPublished)
		{
			return;
		}

		var returnParameter = new GameKit.ControllerParameter();
		returnParameter[ParameterKey.LoginAttentionId] = loginAttention.Id;
		var parameter = CreateControllerParameterAddedReturnAction(returnParameter);
		parameter.Add(LoginAttentionCdCountdownController.ParameterKey.LoginAttentionId, loginAttention.Id);
		AppApplication.SwitchController<LoginAttentionCdCountdownController>(parameter);
	}
}
