/*
 * A list item that offers coins as a recovery item. Setup stores the recovery type and callback,
 * shows the user's coin count and works out the maximum use count for the type. Initialize then
 * starts at that maximum, and UpdateView refreshes the labels and buttons. The increase and
 * decrease handlers act only for LP, and the use button reports the type and count to the
 * callback.
 */
using System;
using UnityEngine;

/// <summary>
/// コインを回復アイテムの代わりに使う項目
/// AP はコインで全回復 (UserConstants.ApRecoverCoinsCount 枚)、LP は一枚で 1 回復し、回復する数を増減できる
/// 使う数は AP ならコインの枚数、LP なら回復する量
/// </summary>
public class CoinUseAsItemScrollViewItem : MonoBehaviour
{
	[SerializeField]
	protected UILabel messageLabel;
	[SerializeField]
	protected UILabel coinCountLabel;
	[SerializeField]
	protected UILabel useCountLabel;
	[SerializeField]
	protected UIButton increaseButton;
	[SerializeField]
	protected UIButton decreaseButton;
	[SerializeField]
	protected NavigationButton useButton;

	protected Item.RecoverType recoverType;
	protected int useCount;
	protected int maxUseCount;
	private Action<Item.RecoverType, int> onClickUse;

	/// <param name="recoverType">回復の種類</param>
	/// <param name="recoverableValue">回復できる量 (最大値 - 現在値)</param>
	/// <param name="onClickUse">使うボタンが押された時 (回復の種類, 使う数)</param>
	public void Initialize(Item.RecoverType recoverType, int recoverableValue, Action<Item.RecoverType, int> onClickUse)
	{
		Setup(recoverType, recoverableValue, onClickUse);
		// Starting at the maximum means LP begins at the largest affordable recovery, and AP at
		// its coin cost or at 0 when it cannot be used.
		useCount = maxUseCount;
		UpdateView();
	}

	protected void Setup(Item.RecoverType recoverType, int recoverableValue, Action<Item.RecoverType, int> onClickUse)
	{
		this.recoverType = recoverType;
		this.onClickUse = onClickUse;

		var user = GameKit.Service<UserService>.SharedInstance.User;
		// With no user loaded, the coin count is taken as 0, which makes the maximum 0 for either
		// type.
		int coin = (user != null) ? user.Coin : 0;
		GameKit.UIUtil.TrySetText(coinCountLabel, string.Format(AppLocalization.Dictionary.ItemRecoverCoinCountFormat, coin));

		switch (recoverType)
		{
			case Item.RecoverType.Ap:
				GameKit.UIUtil.TrySetText(messageLabel, string.Format(AppLocalization.Dictionary.ItemRecoverApCoinMessageFormatOver ?? "{0}", UserConstants.ApRecoverCoinsCount));
				// AP uses the full coin cost or nothing. For example, if ApRecoverCoinsCount is
				// 10, having 12 coins with AP not full gives 10, while 8 coins or full AP gives 0.
				maxUseCount = (recoverableValue > 0 && coin >= UserConstants.ApRecoverCoinsCount) ? UserConstants.ApRecoverCoinsCount : 0;
				break;
			case Item.RecoverType.Lp:
				GameKit.UIUtil.TrySetText(messageLabel, AppLocalization.Dictionary.ItemRecoverLpCoinMessage);
				// LP is limited by both the missing LP and the coins. For example, 30 missing with
				// 12 coins gives 12, and negative results clamp to 0.
				maxUseCount = Mathf.Max(Mathf.Min(recoverableValue, coin), 0);
				break;
		}

		if (useButton != null)
		{
			// OnSelected is assigned rather than added, so it replaces any earlier handler on this
			// button.
			useButton.OnSelected = OnClickUse;
		}
	}

	protected virtual void UpdateView()
	{
		// The use count is shown with the same format as the coin count label.
		GameKit.UIUtil.TrySetText(useCountLabel, string.Format(AppLocalization.Dictionary.ItemRecoverCoinCountFormat, useCount));
		// AP は全回復のみなので増減しない
		bool adjustable = recoverType == Item.RecoverType.Lp;
		GameKit.UIUtil.TrySetActive(increaseButton, adjustable);
		GameKit.UIUtil.TrySetActive(decreaseButton, adjustable);
		if (increaseButton != null)
		{
			increaseButton.isEnabled = useCount < maxUseCount;
		}
		if (decreaseButton != null)
		{
			// Decrease stops at 1, so the count reaches 0 only when the maximum is 0.
			decreaseButton.isEnabled = useCount > 1;
		}
		if (useButton != null)
		{
			useButton.ChangeText(AppLocalization.Dictionary.ItemUse);
			// A count of 0 means nothing can be used, so the use button is disabled.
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
		// The LP check repeats the rule behind the hidden buttons, so the AP count stays fixed
		// even if this handler is called directly.
		if (recoverType == Item.RecoverType.Lp && useCount < maxUseCount)
		{
			useCount++;
			UpdateView();
		}
	}

	public void OnClickDecrease()
	{
		if (recoverType == Item.RecoverType.Lp && useCount > 1)
		{
			useCount--;
			UpdateView();
		}
	}

	public void OnClickUse()
	{
		if (useCount > 0 && onClickUse != null)
		{
			onClickUse(recoverType, useCount);
		}
	}
}
