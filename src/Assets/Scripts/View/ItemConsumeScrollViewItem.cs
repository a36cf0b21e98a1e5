/*
 * A list item for using an owned recovery item. Setup binds the item views, stores the callback
 * and works out the maximum use count depending on whether the item is a small LP recovery item.
 * Initialize starts at that maximum, and UpdateView refreshes the count label and buttons. The use
 * button passes the item and count to the callback.
 */
using System;
using UnityEngine;

/// <summary>
/// 回復アイテムを使う項目 (アイテム・所持数・使う数・使うボタン)
/// 少量回復のアイテムは回復できる分まで使う数を増減でき、全回復のアイテムは一つずつ使う
/// </summary>
public class ItemConsumeScrollViewItem : MonoBehaviour
{
	[SerializeField]
	protected UserItemViewModel userItemViewModel;
	[SerializeField]
	protected ItemViewModel itemViewModel;
	[SerializeField]
	protected UILabel useCountLabel;
	[SerializeField]
	protected UIButton increaseButton;
	[SerializeField]
	protected UIButton decreaseButton;
	[SerializeField]
	protected NavigationButton useButton;

	protected UserItem userItem;
	protected int useCount;
	protected int maxUseCount;
	private Action<UserItem, int> onClickUse;

	/// <param name="userItem">所持アイテム</param>
	/// <param name="recoverableValue">回復できる量 (最大値 - 現在値)</param>
	/// <param name="onClickUse">使うボタンが押された時 (アイテム, 使う数)</param>
	public void Initialize(UserItem userItem, int recoverableValue, Action<UserItem, int> onClickUse)
	{
		Setup(userItem, recoverableValue, onClickUse);
		useCount = maxUseCount;
		UpdateView();
	}

	protected void Setup(UserItem userItem, int recoverableValue, Action<UserItem, int> onClickUse)
	{
		this.userItem = userItem;
		this.onClickUse = onClickUse;

		if (userItemViewModel != null)
		{
			userItemViewModel.BindEntityToView(userItem);
		}
		if (itemViewModel != null)
		{
			itemViewModel.BindEntityToView(userItem.Item);
		}

		// 少量回復は回復できる分まで、全回復は一つ
		if (Item.LpRecoverSmallItemIds.Contains(userItem.ItemId))
		{
			// Each small item counts as one unit against the recoverable value, so the count is
			// capped by both stock and need. For example, 5 owned with 3 recoverable gives 3.
			maxUseCount = Mathf.Min(userItem.ItemsCount, recoverableValue);
		}
		else
		{
			// Other items allow at most one, and none when nothing can be recovered or none are
			// owned.
			maxUseCount = (recoverableValue > 0) ? Mathf.Min(userItem.ItemsCount, 1) : 0;
		}
		// Negative results, from a negative recoverable value or item count, clamp to 0.
		maxUseCount = Mathf.Max(maxUseCount, 0);

		if (useButton != null)
		{
			useButton.OnSelected = OnClickUse;
		}
	}

	protected virtual void UpdateView()
	{
		// userItem and its Item are read without a null check, so Setup must have run with a full
		// item.
		GameKit.UIUtil.TrySetText(useCountLabel, useCount.ToString() + userItem.Item.Suffix);
		if (increaseButton != null)
		{
			increaseButton.isEnabled = useCount < maxUseCount;
		}
		if (decreaseButton != null)
		{
			// Decrease stops at 1, so a usable count never drops to 0.
			decreaseButton.isEnabled = useCount > 1;
		}
		if (useButton != null)
		{
			useButton.ChangeText(AppLocalization.Dictionary.ItemUse);
			if (useCount > 0)
			{
				useButton.EnableButton();
			}
			else
			{
				useButton.DisableButton();
			}
		}
	}

	public void OnClickIncrease()
	{
		if (useCount < maxUseCount)
		{
			useCount++;
			UpdateView();
		}
	}

	public void OnClickDecrease()
	{
		if (useCount > 1)
		{
			useCount--;
			UpdateView();
		}
	}

	public void OnClickUse()
	{
		if (useCount > 0 && onClickUse != null)
		{
			onClickUse(userItem, useCount);
		}
	}
}
