/*
 * Fills the price, bonus-count and full-name labels of a coin product after the base class binds
 * its entity to the view, using localized format strings.
 */
using UnityEngine;
using GameKit;
using System.Collections.Generic;

public class CoinViewModel : CoinViewModelBase
{
    [SerializeField]
    private UILabel priceLabel;

    [SerializeField]
    private UILabel bonusCountLabel;

    [SerializeField]
    private UILabel fullNameLabel;

    protected override void AfterBindEntityToView()
    {
        UIUtil.TrySetText(this.priceLabel, string.Format(AppLocalization.Dictionary.ShopCoinPrice, TextUtil.NumberFormat(entity.Price)));
        // The suffix is appended to the count before formatting, so the format receives one string
        // made of the number followed by the suffix.
        UIUtil.TrySetText(this.bonusCountLabel, string.Format(AppLocalization.Dictionary.ShopBonusCountFormat, entity.BonusItemCount + AppLocalization.Dictionary.ItemCountSuffix));
        UIUtil.TrySetText(this.fullNameLabel, entity.FullName);
    }
}
