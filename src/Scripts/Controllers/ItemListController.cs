/*
 * Shows the user's items in a scrolling list. On entry it requests the item list, then sets a
 * preloaded background texture, and only after that completes the transition. On appear it builds
 * one row for each item in the response.
 */
using GameKit;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemListController : AppPrefabController {

	public static string PrefabDirPath {

		get {
			return "Prefabs/Menu";
		}
	}

	public static string PrefabName {

		get {
			return "ItemListController";
		}
	}

	[SerializeField]
	private ListScrollView scrollView;

	[SerializeField]
	private ItemScrollViewItem itemScrollViewItemPrefab;

	private ItemListResponse itemListResponse;

	public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion) {
		CommunicateServerOnWillAppear(new ItemListRequest(), delegate(ServerResponse _response) {
			itemListResponse = _response as ItemListResponse;
			GameKit.Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Background23, delegate(Asset _asset) {
				SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());
				completion(ControllerTransitionStatus.Completed);
			});
		}, completion);
	}

	public override void onAppear() {
		setUpScrollView();
	}

	/// <summary>
	/// Each row is cloned from the prefab under the scroll view and initialized with its item and
	/// the response's asset dictionary. The widgets are collected in response order and handed to
	/// the scroll view in one call, so an empty item list leaves the scroll view with no rows.
	/// </summary>
	private void setUpScrollView() {
		List<UIWidget> widgetList = new List<UIWidget>();
		foreach (UserItem userItem in itemListResponse.UserItems) {
			GameObject scrollElement = GameObjectUtil.CreateGameObject(itemScrollViewItemPrefab.gameObject, scrollView.gameObject);
			ItemScrollViewItem itemScrollViewItem = scrollElement.GetComponent<ItemScrollViewItem>();
			itemScrollViewItem.Initialize(userItem, itemListResponse.AssetDictionary);
			UIWidget widget = itemScrollViewItem.GetComponent<UIWidget>();
			widgetList.Add(widget);
		}
		scrollView.Initialize(widgetList, null);
	}
}
