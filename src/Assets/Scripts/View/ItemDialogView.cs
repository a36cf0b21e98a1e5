/*
 * Recovery dialog for AP or LP. It lists the user's items that hold stock and match the recovery
 * type, then always appends one coin row last. The recoverable amount (max minus current) is
 * computed once in Initialize and passed to every row. A row reports the chosen count back through
 * OnClickUseItem or OnClickUseCoin, which shows a confirmation. On confirm, the request is sent,
 * and the dialog closes only when the server responds.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemDialogView : TweenView
{
	[SerializeField]
	private UILabel title = null;
	[SerializeField]
	private ListScrollView scrollView = null;
	[SerializeField]
	private ItemConsumeScrollViewItem itemConsumeScrollViewItemPrefab = null;
	[SerializeField]
	private CoinUseAsItemScrollViewItem coinUseAsItemScrollViewItemPrefab = null;

	private Item.RecoverType recoverType;
	/// <summary>
	/// Max minus current at the time of Initialize; for example, a max AP of 100 with 37 current
	/// gives 63. Any recovery type other than AP or LP leaves it unchanged, which is 0 on a first
	/// call.
	/// </summary>
	private int recoverableValue;

	public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Item/ItemDialogView"); } }
	public UILabel Title { get { return title; } }

	public void Initialize (List<UserItem> userItems, Item.RecoverType recoverType)
	{
		this.recoverType = recoverType;
		//	スクロールアイテムリストを作成。
		switch (recoverType)
		{
			case Item.RecoverType.Ap:
				recoverableValue = GameKit.Service<UserService>.SharedInstance.User.MaxAp - GameKit.Service<UserService>.SharedInstance.User.ComputeCurrentAp ();
				GameKit.UIUtil.TrySetText (title, AppLocalization.Dictionary.ItemRecoverApTitle);
				break;
			case Item.RecoverType.Lp:
				recoverableValue = GameKit.Service<UserService>.SharedInstance.User.MaxLp - GameKit.Service<UserService>.SharedInstance.User.ComputeCurrentLp ();
				GameKit.UIUtil.TrySetText (title, AppLocalization.Dictionary.ItemRecoverLpTitle);
				break;
		}
		List<UIWidget> scrollViewItems = new List<UIWidget> ();
		foreach (UserItem userItem in userItems)
		{
			// Items with zero stock or a different recovery type get no row.
			if (userItem.ItemsCount > 0 && userItem.Item.IsMatchedRecoverType (recoverType))
			{
				ItemConsumeScrollViewItem itemConsumeScrollViewItem = CreateItemConsumeScrollViewItem (userItem);
				UIWidget uiWidget = itemConsumeScrollViewItem.GetComponent<UIWidget> ();
				scrollViewItems.Add (uiWidget);
			}
		}
		//	コインによる回復、以外も作成。
		CoinUseAsItemScrollViewItem coinUseAsItemScrollViewItem = CreateCoinUseAsItemScrollViewItem (recoverType);
		UIWidget coinUiWidget = coinUseAsItemScrollViewItem.GetComponent<UIWidget> ();
		scrollViewItems.Add (coinUiWidget);
		scrollView.Initialize (scrollViewItems, null);
	}

	private ItemConsumeScrollViewItem CreateItemConsumeScrollViewItem (UserItem userItem)
	{
		GameObject gameObject = GameKit.GameObjectUtil.CreateGameObject (itemConsumeScrollViewItemPrefab.gameObject, scrollView.gameObject);
		ItemConsumeScrollViewItem itemConsumeScrollViewItem = gameObject.GetComponent<ItemConsumeScrollViewItem> ();
		itemConsumeScrollViewItem.Initialize (userItem, recoverableValue, OnClickUseItem);
		return itemConsumeScrollViewItem;
	}

	private CoinUseAsItemScrollViewItem CreateCoinUseAsItemScrollViewItem (Item.RecoverType recoverType)
	{
		GameObject gameObject = GameKit.GameObjectUtil.CreateGameObject (coinUseAsItemScrollViewItemPrefab.gameObject, scrollView.gameObject);
		CoinUseAsItemScrollViewItem coinUseAsItemScrollViewItem = gameObject.GetComponent<CoinUseAsItemScrollViewItem> ();
		coinUseAsItemScrollViewItem.Initialize (recoverType, recoverableValue, OnClickUseCoin);
		return coinUseAsItemScrollViewItem;
	}

	private void OnClickUseItem (UserItem userItem, int useCount)
	{
		Item item = userItem.Item;
		string recoverTypeString = string.Empty;
		string recoverValueString = string.Empty;
		switch (recoverType)
		{
			case Item.RecoverType.Ap:
				recoverTypeString = AppLocalization.Dictionary.AP;
				recoverValueString = AppLocalization.Dictionary.ItemUseConfirmMessageFullRecoverAp;
				break;
			case Item.RecoverType.Lp:
				recoverTypeString = AppLocalization.Dictionary.LP;
				// LP items in the small-recovery list name the count in the message; other LP
				// items, and all AP items, use the full-recovery text.
				if (Item.LpRecoverSmallItemIds.Contains (item.Id))
				{
					recoverValueString = string.Format (AppLocalization.Dictionary.ItemUseConfirmMessageSmallRecoverFormat, useCount);
				}
				else
				{
					recoverValueString = AppLocalization.Dictionary.ItemUseConfirmMessageFullRecoverLp;
				}
				break;
		}
		// Arguments fill the format in order: item name, count with the item's suffix, AP or LP
		// label, and recovery text.
		string message = string.Format (AppLocalization.Dictionary.ItemUseConfirmMessageFormat, item.Name, useCount.ToString () + item.Suffix, recoverTypeString, recoverValueString);
		this.ParentController ().ShowDialogView (message, null, () =>
		{
			// The request is created only after the user confirms, using the item and count
			// captured at click time.
			UserItemConsumeRequest request = new UserItemConsumeRequest (item.Id, useCount);
			this.ParentController ().CommunicateServer (request, (response) =>
			{
				Close ();
			});
		},
				null, false, true, false);
	}

	private void OnClickUseCoin (Item.RecoverType recoverType, int useCount)
	{
		//	サーバーリクエストを生成
		ServerRequest request = null;
		string recoverTypeString = string.Empty;
		string recoverValueString = string.Empty;
		switch (recoverType)
		{
			case Item.RecoverType.Ap:
				recoverTypeString = AppLocalization.Dictionary.AP;
				recoverValueString = AppLocalization.Dictionary.ItemUseConfirmMessageFullRecoverAp;
				// AP coin recovery carries no count and its message uses the full-recovery text,
				// while LP carries useCount in both the request and the message.
				request = new RecoverApRequest ();
				break;
			case Item.RecoverType.Lp:
				recoverTypeString = AppLocalization.Dictionary.LP;
				recoverValueString = string.Format (AppLocalization.Dictionary.ItemUseConfirmMessageSmallRecoverFormat, useCount);
				request = new RecoverLpRequest (useCount);
				break;
		}
		string message = string.Format (AppLocalization.Dictionary.ItemUseConfirmMessageFormat, 
				AppLocalization.Dictionary.Coin, string.Format (AppLocalization.Dictionary.ItemRecoverCoinCountFormat, useCount),
				recoverTypeString, recoverValueString);
		this.ParentController ().ShowDialogView (message, null, () =>
		{
			// The request built before the confirmation is sent unchanged; the dialog closes in
			// the response callback, not on confirm.
			this.ParentController ().CommunicateServer (request, (response) =>
			{
				Close ();
			});
		},
				null, false, true, false);
	}
}
