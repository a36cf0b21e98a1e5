/*
 * Shows the collab event missions in a scroll list, one item per mission, and routes each item's
 * click either to the bonus receive action or to the go-to-mission action. Items are built in
 * Initialize, but their cleared and received state is set only by UpdateView, which hands the user
 * data to every item. UpdateView runs again when the app resumes from pause, so install-type
 * missions are rechecked against the device.
 */
using System;
using GameKit;
using System.Collections.Generic;
using UnityEngine;

public class CollaboEventMissionListView : TweenView
{
	public static GameObject Prefab
	{
		get
		{
			return Resources.Load<GameObject>("Prefabs/CollaboEvent/CollaboEventMissionListView");
		}
	}

	[SerializeField]
	UILabel title;
	[SerializeField]
	UILabel message;
	[SerializeField]
	ListScrollView listScrollViews;
	[SerializeField]
	CollaboEventMissionScrollViewItem scrollViewItemPrefab;

	CollaboEvent collaboEvent;
	List<CollaboEventMission> collaboEventMissions;
	CollaboEventUser collaboEventUser;
	Dictionary<string, Asset> assetDictionary;
	Action<CollaboEventMission> receiveBonus;
	Action<CollaboEventMission> goMission;
	List<CollaboEventMissionScrollViewItem> scrollViewItems;

	public void Initialize(
		string title,
		string message,
		CollaboEvent collaboEvent,
		List<CollaboEventMission> collaboEventMissions,
		Dictionary<string, Asset> assetDictionary,
		Action<CollaboEventMission> receiveBonus,
		Action<CollaboEventMission> goMission)
	{
		UIUtil.TrySetText(this.title, title);
		UIUtil.TrySetText(this.message, message);
		this.collaboEvent = collaboEvent;
		this.collaboEventMissions = collaboEventMissions;
		this.assetDictionary = assetDictionary;
		this.receiveBonus = receiveBonus;
		this.goMission = goMission;

		// Initialize does not set collaboEventUser; UpdateView has to be called separately to fill
		// the items.
		SetupScrollView();
	}

	void SetupScrollView()
	{
		scrollViewItems = new List<CollaboEventMissionScrollViewItem>();

		var gameObjects = new List<UIWidget>();
		foreach (CollaboEventMission collaboEventMission in collaboEventMissions)
		{
			CollaboEventMissionScrollViewItem scrollViewItem = CreateScrollViewItem(collaboEventMission);
			scrollViewItems.Add(scrollViewItem);
			gameObjects.Add(scrollViewItem.GetComponent<UIWidget>());
		}
		listScrollViews.Initialize(gameObjects);
	}

	CollaboEventMissionScrollViewItem CreateScrollViewItem(
		CollaboEventMission collaboEventMission)
	{
		GameObject prefab = scrollViewItemPrefab.gameObject;
		GameObject gameObject = GameKit.GameObjectUtil.CreateGameObject(prefab, base.gameObject);
		CollaboEventMissionScrollViewItem scrollViewItem = ComponentUtil.GetComponent<CollaboEventMissionScrollViewItem>(gameObject);
		scrollViewItem.Initialize(
			collaboEvent,
			collaboEventMission,
			assetDictionary,
			(_achieved) =>
			{
				if (_achieved)
				{
					receiveBonus(collaboEventMission);
				}
				else
				{
					goMission(collaboEventMission);
				}
			});
		return scrollViewItem;
	}

	public void UpdateView(CollaboEventUser collaboEventUser)
	{
		this.collaboEventUser = collaboEventUser;
		if (scrollViewItems == null)
		{
			return;
		}

		foreach (CollaboEventMissionScrollViewItem scrollViewItem in scrollViewItems)
		{
			scrollViewItem.UpdateView(collaboEventUser);
		}
	}

	/// <summary>
	/// Unity calls this on pause and on resume; only resume refreshes, using the user data stored
	/// by the last UpdateView.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if (!pause)
		{
			UpdateView(collaboEventUser);
		}
	}
}
