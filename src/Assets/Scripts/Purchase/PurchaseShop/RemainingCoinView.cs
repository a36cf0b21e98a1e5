/*
 * Shows the player's coin balance split into purchased coins and the remaining coins, each as
 * localized formatted text.
 */
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class RemainingCoinView : PlainView
{
    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Purchase/RemainingCoinView"); } }

    [SerializeField]
    UILabel purchasedCoinsCount;

    [SerializeField]
    UILabel notPurchasedCoinsCount;

    public void SetRemainingPaidCoin(int paidCoin)
    {
        this.purchasedCoinsCount.text = string.Format(AppLocalization.Dictionary.ShopPurchasedRemainingCoin, TextUtil.NumberFormat(paidCoin));
        // The non-purchased figure is the user's total coins from UserService minus paidCoin, so
        // 1,000 total with 300 paid shows 700.
        this.notPurchasedCoinsCount.text = string.Format(AppLocalization.Dictionary.ShopNotPurchasedRemainingCoin,TextUtil.NumberFormat(GameKit.Service<UserService>.SharedInstance.User.Coin - paidCoin));
    }
}
