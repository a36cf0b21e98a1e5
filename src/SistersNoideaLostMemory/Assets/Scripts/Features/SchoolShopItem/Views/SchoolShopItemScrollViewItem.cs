/*
 * School shop list row with a buy button. Initialize stores the item, assets and buy callback and
 * shows the price on a disabled gray button. UpdateView must follow: it takes the coin balance and
 * the bought map, recomputes the button and binds the item. SetVisible loads or unloads lazy
 * assets, and OnClickBuy passes the item to the callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class SchoolShopItemScrollViewItem : MonoBehaviour
{
    [SerializeField]
    SchoolShopItemViewModel schoolShopItemViewModel;
    [SerializeField]
    NavigationButton buyButton;

    SchoolShopItem schoolShopItem;
    UserItem userSchoolShopCoin;
    BoughtItemsMap boughtItemsMap;
    Dictionary<string, Asset> assetDictionary;
    Action<SchoolShopItem> onBuy;

    public bool IsAchieved
    {
        get
        {
            // Affordable when the coin count is at least the price. With a price of 300, 299 coins
            // gives false and 300 gives true. No coin item also gives false.
            return (this.userSchoolShopCoin != null) && !(this.userSchoolShopCoin.ItemsCount < this.schoolShopItem.Price);
        }
    }

    public bool IsBought
    {
        get
        {
            var isBought = true;
            // boughtItemsMap is set only by UpdateView, so this property needs UpdateView to have
            // run. A missing id counts as not bought.
            return this.boughtItemsMap.ContainsKey(this.schoolShopItem.Id) && this.boughtItemsMap[this.schoolShopItem.Id] == isBought;
        }
    }

    public void Initialize(SchoolShopItem schoolShopItem, Dictionary<string, Asset> assetDictionary, Action<SchoolShopItem> onBuy)
    {
        this.schoolShopItem = schoolShopItem;
        this.assetDictionary = assetDictionary;
        this.onBuy = onBuy;
        this.buyButton.ChangeText(string.Format(AppLocalization.Dictionary.SchoolShopCoinCountFormat, TextUtil.NumberFormat(schoolShopItem.Price)));
        this.buyButton.ChangeButtonType(NavigationButton.ButtonType.SmallGray);
        this.buyButton.DisableButton();
    }

    public void UpdateView(UserItem userSchoolShopCoin, BoughtItemsMap boughtItemsMap)
    {
        this.userSchoolShopCoin = userSchoolShopCoin;
        this.boughtItemsMap = boughtItemsMap;
        // Resets to the gray, disabled price button before the checks. Only the unbought,
        // affordable case ends enabled, and no state is left over from an earlier call.
        this.buyButton.ChangeText(string.Format(AppLocalization.Dictionary.SchoolShopCoinCountFormat, TextUtil.NumberFormat(schoolShopItem.Price)));
        this.buyButton.ChangeButtonType(NavigationButton.ButtonType.SmallGray);
        this.buyButton.DisableButton();
        if (schoolShopItem != null)
        {
            if (this.IsBought)
            {
                this.buyButton.ChangeText(AppLocalization.Dictionary.SchoolShopItemAlreadyBoughtButtonTitle);
                this.buyButton.ChangeButtonType (NavigationButton.ButtonType.SmallBlue);
                this.buyButton.DisableButton ();
            }
            else
            {
                if (this.IsAchieved)
                {
                    this.buyButton.ChangeButtonType(NavigationButton.ButtonType.SmallYellow);
                    this.buyButton.EnableButton();
                }
            }

            // The view model is optional; without one the row only manages its button.
            if(this.schoolShopItemViewModel != null) {
                this.schoolShopItemViewModel.BindEntityToView(this.assetDictionary, this.schoolShopItem);
            }
        }
    }

    public void SetVisible(bool state)
    {
        if (this.schoolShopItemViewModel == null)
        {
            return;
        }

        if (state)
        {
            this.schoolShopItemViewModel.LoadLazyAssets();
        }
        else
        {
            this.schoolShopItemViewModel.UnloadLazyAssets();
        }
    }

    public void OnClickBuy()
    {
        if (this.onBuy != null)
        {
            this.onBuy.Invoke(this.schoolShopItem);
        }
    }
}
