/*
 * Lists the collab event presents that can be exchanged for materials, one scroll item per
 * present, under a header with the user's material counts. Initialize stores the data, sets the
 * header material icons, builds the items and then calls UpdateView to fill counts and button
 * states. UpdateView can be called again with fresh user data to refresh the header and every
 * item. Each item keeps its own present and passes it to onReceive when its button is clicked.
 */
using System;
using GameKit;
using System.Collections.Generic;
using UnityEngine;

public class CollaboEventMaterialExchangeListView : TweenView
{
	public static GameObject Prefab
	{
		get
		{
			return Resources.Load<GameObject>("Prefabs/CollaboEvent/CollaboEventMaterialExchangeListView");
		}
	}

	[SerializeField]
	UILabel title;
	[SerializeField]
	UILabel amountLabel;
	[SerializeField]
	UILabel message;
	[SerializeField]
	ListScrollView listScrollViews;
	[SerializeField]
	CollaboEventMaterialExchangeScrollViewItem scrollViewItemPrefab;
	[SerializeField]
	MaterialCountView materialCountView;

	/// <summary>
	/// Material ids in the order the header shows them; used for both the sprites and the counts.
	/// </summary>
	List<int> materialsDisplayOrder;
	List<CollaboEventPresent> collaboEventPresents;
	CollaboEventUser collaboEventUser;
	Dictionary<string, Asset> assetDictionary;
	Action<CollaboEventPresent> onReceive;
	List<CollaboEventMaterialExchangeScrollViewItem> scrollViewItems;

	public void Initialize(
		string title,
		string amountName,
		string message,
		List<int> materialsDisplayOrder,
		List<CollaboEventPresent> collaboEventPresents,
		CollaboEventUser collaboEventUser,
		Dictionary<string, Asset> assetDictionary,
		Action<CollaboEventPresent> onReceive)
	{
		UIUtil.TrySetText(this.title, title);
		UIUtil.TrySetText(amountLabel, amountName);
		UIUtil.TrySetText(this.message, message);
		this.materialsDisplayOrder = materialsDisplayOrder;
		this.collaboEventPresents = collaboEventPresents;
		this.collaboEventUser = collaboEventUser;
		this.assetDictionary = assetDictionary;
		this.onReceive = onReceive;
		// The header count view is optional in the prefab.
		if (materialCountView != null)
		{
			materialCountView.UpdateSprite(collaboEventUser.MaterialGroupKey, materialsDisplayOrder, MaterialsMap.SpriteSizeType.Middle);
		}

		// Items must exist before UpdateView runs so that it can refresh them.
		SetupScrollView();
		UpdateView(collaboEventUser);
	}

	void SetupScrollView()
	{
		// Items are created in the order of collaboEventPresents, and the scroll view gets their
		// widgets in the same order.
		scrollViewItems = new List<CollaboEventMaterialExchangeScrollViewItem>();

		var gameObjects = new List<UIWidget>();
		foreach (CollaboEventPresent collaboEventPresent in collaboEventPresents)
		{
			CollaboEventMaterialExchangeScrollViewItem scrollViewItem = CreateScrollViewItem(collaboEventPresent);
			scrollViewItems.Add(scrollViewItem);
			gameObjects.Add(scrollViewItem.GetComponent<UIWidget>());
		}
		listScrollViews.Initialize(gameObjects);
	}

	CollaboEventMaterialExchangeScrollViewItem CreateScrollViewItem(
		CollaboEventPresent collaboEventPresent)
	{
		GameObject prefab = scrollViewItemPrefab.gameObject;
		// Each item is instantiated as a child of this view's game object.
		GameObject gameObject = GameKit.GameObjectUtil.CreateGameObject(prefab, base.gameObject);
		CollaboEventMaterialExchangeScrollViewItem scrollViewItem = gameObject.GetComponent<CollaboEventMaterialExchangeScrollViewItem>();
		scrollViewItem.Initialize(
			collaboEventPresent,
			collaboEventUser.MaterialGroupKey,
			assetDictionary,
			() =>
			{
				if (onReceive != null)
				{
					onReceive(collaboEventPresent);
				}
			});
		return scrollViewItem;
	}

	public void UpdateView(CollaboEventUser collaboEventUser)
	{
		this.collaboEventUser = collaboEventUser;
		if (materialCountView != null)
		{
			materialCountView.UpdateCount(collaboEventUser.MaterialsMap, materialsDisplayOrder, AppLocalization.Dictionary.CollaboEventExchangeMaterialCountFormat);
		}

		// Before the items are built, only the header counts are refreshed.
		if (scrollViewItems == null)
		{
			return;
		}

		foreach (CollaboEventMaterialExchangeScrollViewItem scrollViewItem in scrollViewItems)
		{
			scrollViewItem.UpdateView(collaboEventUser);
		}
	}
}
