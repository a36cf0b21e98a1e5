/*
 * Shows a campaign top screen with a background, title, optional end date and a banner list. BGM
 * comes from the server response when it gives one. onWillAppear fetches the data once, and
 * onAppear draws everything from it. A banner tap opens a URL, switches to a named controller with
 * extra parameters, or shows a message, checked in that order.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class SpecialEdenTopController : AppPrefabController
{
	[SerializeField]
	private Header header;

	[SerializeField]
	private ListScrollView scrollView;
	[SerializeField]
	private SpecialEdenCampaignBannerScrollViewItem scrollViewItemPrefab;

	[SerializeField]
	private UILabel periodLabel;

	CollaboEventEdenTopResponse response;

	// get prefab
	public static string PrefabDirPath
	{
		get { return "Prefabs/Special"; }
	}

	public static string PrefabName
	{
		get { return "SpecialEdenTopController"; }
	}

	protected override string BGMAssetCode
    {
        get { return PreloadAssetCodes.BGMMain; }
    }

	// asset
	public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
	{
		var request = new CollaboEventEdenTopRequest();
		CommunicateServerOnWillAppear(request, (responseData) => {
			response = responseData as CollaboEventEdenTopResponse;
			completion(ControllerTransitionStatus.Completed);
		}, completion);
	}

	public override void onAppear()
	{
		UpdateView();
	}

	public override void PlayBGM()
	{
		// An empty or missing code falls back to the base BGM, which here is the preloaded main
		// BGM.
		if(string.IsNullOrEmpty(response.BgmAssetCode)) {
			base.PlayBGM();
		} else {
			CommonAudioPlayer.PlayBGM(response.BgmAssetCode);
		}
	}

	private void UpdateView()
	{
		UIUtil.TrySetTexture(backgroundTexture, response.AssetDictionary, response.BackgroundAssetCode);

		header.SetTitle(response.Title);

		// The label starts hidden and stays hidden when the end time is DateTime.MinValue.
		UIUtil.TrySetActive(periodLabel, false);
		if(response.CampaignEndedAt != DateTime.MinValue) {
			// The format string receives the date and the zero-filled hour and minute as two
			// separate arguments.
			UIUtil.TrySetText(periodLabel, string.Format(AppLocalization.Dictionary.EventEndDateFormat,
											TextUtil.DateTimeFormatYYYYMMddZeroSuppress(response.CampaignEndedAt), 
											TextUtil.DateTimeFormatHHmmZeroFill(response.CampaignEndedAt)));
			UIUtil.TrySetActive(periodLabel, true);
		}

		// スクロールビュー生成
		SetUpScrollView();
	}

	void SetUpScrollView()
	{
		List<UIWidget> items = new List<UIWidget>();
		foreach(var banner in response.Banners) {
			UIWidget item = CreateScrollViewItem(banner);
			items.Add(item);
		}

		scrollView.Initialize(items);
	}

	UIWidget CreateScrollViewItem(CollaboEventEdenTopResponse.Banner banner)
	{
		GameObject item = GameObjectUtil.CreateGameObject(scrollViewItemPrefab.gameObject, scrollView.gameObject);
		SpecialEdenCampaignBannerScrollViewItem scrollViewItem = item.GetComponent<SpecialEdenCampaignBannerScrollViewItem>();
		scrollViewItem.Initialize(banner, response.AssetDictionary, () => {
			// Only the first non-empty field among Url, ControllerName and Message is used; a
			// banner with all three empty does nothing when tapped.
			if(!string.IsNullOrEmpty(banner.Url))
			{
				Service<BrowserService>.SharedInstance.OpenURL(banner.Url);
			}
			else if(!string.IsNullOrEmpty(banner.ControllerName))
			{
				ControllerParameter param = CreateControllerParameterAddedReturnAction();

				// Banner parameters are copied over the return-action parameter, so a banner key
				// with the same name overwrites it.
				if(!DictionaryUtil.IsNullOrEmpty(banner.ControllerParams)) {
					foreach(var kvp in banner.ControllerParams) {
						param[kvp.Key] = kvp.Value;
					}
				}

				AppApplication.SwitchController(banner.ControllerName, param);
				// The OK sound plays only in the controller switch branch.
				CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.OK);
			}
			else if(!string.IsNullOrEmpty(banner.Message))
			{
				ShowDialogView(banner.Message, null, null, null, true, false, false);
			}
		});

		return item.GetComponent<UIWidget>();
	}
}
