/*
 * Lists campaigns in a scroll view. CampaignListView creates one CampaignListScrollviewItem per
 * campaign in the given order, marks an item as new if its campaign began after the list was last
 * opened, and gives every item the same asset dictionary and tap callback. Each item binds its
 * campaign to the view model and reports that campaign when tapped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

#region Campaign List
public class CampaignListScrollviewItem : MonoBehaviour
{
	[SerializeField]
	CampaignViewModel campaignViewModel;
	[SerializeField]
	UIWidget newMark;

	Campaign campaign;
	Action<Campaign> onClickCampaign;

	public void Initialize (Campaign campaign, bool isNew, Dictionary<string, Asset> assetDictionary, Action<Campaign> onClickCampaign)
	{
		this.campaign = campaign;
		this.onClickCampaign = onClickCampaign;

		this.campaignViewModel.BindEntityToView (assetDictionary, campaign);
		GameKit.UIUtil.TrySetActive (newMark, isNew);
	}

    /** ボタンのタップ - 開催中のキャンペーン or マイページ「イベント」ボタン**/
	public void OnClickCampaign()
	{
		if (null != this.onClickCampaign) {
			this.onClickCampaign (this.campaign);
		}
	}
}

public class CampaignListView : TweenView
{
	[SerializeField]
	ListScrollView scrollView;
	[SerializeField]
	CampaignListScrollviewItem scrollViewItemPrefab;

	List<Campaign> campaigns;
	DateTime lastOpenedAt;

	Dictionary<string, Asset> assetDictionary;
	Action<Campaign> onClickCampaign;

	public static GameObject Prefab {
		get {
			return Resources.Load<GameObject> ("Prefabs/MyPage/CampaignListView");
		}
	}

	public void Initialize (List<Campaign> campaigns, DateTime lastOpenedAt, Dictionary<string, Asset> assetDictionary, Action<Campaign> onClickCampaign)
	{
		this.campaigns = campaigns;
		this.lastOpenedAt = lastOpenedAt;
		this.assetDictionary = assetDictionary;
		this.onClickCampaign = onClickCampaign;

		SetupScrollView ();
	}

    /** 開催中のキャンペーンのラインを設定 **/
	private void SetupScrollView ()
	{
		List<UIWidget> scrollViewItems = new List<UIWidget> ();
		foreach (Campaign campaign in campaigns) {
			UIWidget scrollViewItem = CreateScrollViewItem (campaign);
			scrollViewItems.Add (scrollViewItem);
		}
		scrollView.Initialize (scrollViewItems, null);
	}

    /** ScrollViewの作成 **/
	private UIWidget CreateScrollViewItem (Campaign campaign)
	{
		// Items are created under the scroll view's object, and their widgets are handed over in
		// campaign order.
		GameObject scrollViewItem = GameKit.GameObjectUtil.CreateGameObject (scrollViewItemPrefab.gameObject, scrollView.gameObject);
		CampaignListScrollviewItem item = scrollViewItem.GetComponent<CampaignListScrollviewItem> ();
		// The comparison is strict, so a campaign that began exactly at lastOpenedAt is not new,
		// while one that began five minutes later shows the mark.
		bool isNew = campaign.BeganAt > this.lastOpenedAt;
		item.Initialize (campaign, isNew, this.assetDictionary, this.onClickCampaign);
		return scrollViewItem.GetComponent<UIWidget> ();
	}
}
#endregion
