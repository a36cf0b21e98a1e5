/*
 * School shop row for one time-of-day variant of a background. Initialize stores the item, its
 * background, the variant's time type and a buy callback, and shows a locked gray price button.
 * UpdateView takes coins, the bought map and the user's backgrounds. If the base item is unbought,
 * the button opens an unlock-condition modal; otherwise the variant is shown as owned, buyable or
 * unaffordable. OnClickBuy runs whatever action UpdateView last put in onClick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class SchoolShopItemScrollViewItemBackgroundType : MonoBehaviour
{
    [SerializeField]
    UISprite lockSprite;
    [SerializeField]
    NavigationButton buyButton;

    SchoolShopItem schoolShopItem;
    UserItem userSchoolShopCoin;
    BoughtItemsMap boughtItemsMap;
    Dictionary<string, Asset> assetDictionary;
    UserBackground userBackground;
    Background.TimeType timeType;
    Action<SchoolShopItem, Background.TimeType> onBuy;

    /// <summary>
    /// Holds the button action chosen by UpdateView. It stays null until one of the enabled
    /// branches assigns it, and until then OnClickBuy does nothing.
    /// </summary>
    Background background;
    Action onClick;

    public bool HasDefaultTimeType
    {
        get
        {
            var hasDefaultTimeType = true;
            // Owning the shop item itself, recorded by item id in the bought map, counts as having
            // the default time type and unlocks this row.
            return this.boughtItemsMap.ContainsKey(this.schoolShopItem.Id) && this.boughtItemsMap[this.schoolShopItem.Id] == hasDefaultTimeType;
        }
    }
    public bool IsAchievedSelfTimeType
    {
        get
        {
            // Needs at least the price in coins. For example, a price of 500 is affordable with
            // 500 coins but not with 499.
            return (this.userSchoolShopCoin != null) && !(this.userSchoolShopCoin.ItemsCount < this.schoolShopItem.Price);
        }
    }
    public bool IsBoughtSelfTimeType
    {
        get
        {
            if (this.userBackground == null)
            {
                return false;
            }
			// The variant is owned when the user's background lists this time type in its
			// SubTimeTypes.
			return this.userBackground.SubTimeTypes.Contains(this.timeType);
        }
    }

    public void Initialize(SchoolShopItem schoolShopItem, Dictionary<string, Asset> assetDictionary, Background.TimeType timeType, Action<SchoolShopItem, Background.TimeType> onBuy)
    {
        this.schoolShopItem = schoolShopItem;
        this.assetDictionary = assetDictionary;
		this.timeType = timeType;
        this.onBuy = onBuy;
        this.background = this.schoolShopItem.Content.Background;

        UIUtil.TrySetActive(this.lockSprite, true);
        this.buyButton.ChangeText(string.Format(AppLocalization.Dictionary.SchoolShopCoinCountFormat, TextUtil.NumberFormat(schoolShopItem.Price)));
        this.buyButton.ChangeButtonType(NavigationButton.ButtonType.SmallGray);
        this.buyButton.DisableButton();
    }

	public void UpdateView(UserItem userSchoolShopCoin, BoughtItemsMap boughtItemsMap, List<UserBackground> userBackgrounds)
    {
        this.userSchoolShopCoin = userSchoolShopCoin;
        this.boughtItemsMap = boughtItemsMap;
		// userBackground is replaced only when a list is passed. A null list leaves the previous
		// match in place, and a list without this background's id sets it to null.
		if (userBackgrounds != null) {
			this.userBackground = userBackgrounds.Find (_userBackground => {
				return _userBackground.BackgroundId == this.background.Id;
			});
		}
        // Every refresh starts from locked, gray and disabled, and only the branches below unlock
        // or enable the row.
        UIUtil.TrySetActive(this.lockSprite, true);
        this.buyButton.ChangeText(string.Format(AppLocalization.Dictionary.SchoolShopCoinCountFormat, TextUtil.NumberFormat(schoolShopItem.Price)));
        this.buyButton.ChangeButtonType(NavigationButton.ButtonType.SmallGray);
        this.buyButton.DisableButton();

        if (schoolShopItem != null)
        {
            if (this.HasDefaultTimeType)
            {
                // Owning the base item removes the lock whether or not this variant is owned or
                // affordable.
                UIUtil.TrySetActive(this.lockSprite, false);
                if (this.IsBoughtSelfTimeType)
                {
                    this.buyButton.ChangeText(AppLocalization.Dictionary.SchoolShopItemAlreadyBoughtButtonTitle);
                    this.buyButton.ChangeButtonType(NavigationButton.ButtonType.SmallBlue);
                    this.buyButton.DisableButton();
                }
                else
                {
                    if (this.IsAchievedSelfTimeType)
                    {
                        this.buyButton.ChangeButtonType(NavigationButton.ButtonType.SmallYellow);
                        this.buyButton.EnableButton();
                        onClick = () =>
                        {
                            if (this.onBuy != null)
                            {
                                this.onBuy.Invoke(this.schoolShopItem, this.timeType);
                            }
                        };
                    }
                }
            }
            else
            {
                // Not owned yet: the button is white and enabled even without coins, because it
                // opens the unlock condition instead of buying.
                this.buyButton.ChangeText(AppLocalization.Dictionary.SchoolShopItemExchangeCondition);
                this.buyButton.ChangeButtonType(NavigationButton.ButtonType.SmallWhite);
                this.buyButton.EnableButton();

                onClick = () =>
                {
                    // For a Road condition, the value is sent as an album card request and the
                    // message names the returned card. For EventPoint, it is sent as an event info
                    // request and the message names the event. Any other type does nothing.
                    switch (background.UnlockCondition.Type)
                    {
                        case UnlockCondition.ConditionType.Road:
                            // The modal is created inside the response callback and shows the
                            // background in this row's time type.
                            this.ParentController().CommunicateServer(new AlbumCardDetailRequest(background.UnlockCondition.Value), Loading.LoadingViewType.Mini, response =>
                            {
                                var albumResponse = response as AlbumCardDetailResponse;
                                var view = this.ParentController().PresentModalView<SchoolShopExchangeConditionView>(SchoolShopExchangeConditionView.Prefab, true, true);
                                var message = string.Format(AppLocalization.Dictionary.SchoolShopItemExchangeConditionEventTypeMessageFormatRoad, albumResponse.UserCard.FullName);
                                view.Initialize(this.schoolShopItem.Content.Background, this.timeType, message, this.assetDictionary);
                            }, true);
                            break;
                        case UnlockCondition.ConditionType.EventPoint:
                            this.ParentController().CommunicateServer(new EventInfoRequest(background.UnlockCondition.Value), Loading.LoadingViewType.Mini, response =>
                            {
                                var eventResponse = response as EventInfoResponse;
                                var view = this.ParentController().PresentModalView<SchoolShopExchangeConditionView>(SchoolShopExchangeConditionView.Prefab, true, true);
                                var message = string.Format(AppLocalization.Dictionary.SchoolShopItemExchangeConditionEventTypeMessageFormatEvent, eventResponse.EventInfo.Name);
                                view.Initialize(this.schoolShopItem.Content.Background, this.timeType, message, this.assetDictionary);
                            }, true);
                            break;
                    }
                };
            }
        }
    }

    public void OnClickBuy()
    {
        if (onClick != null)
        {
            onClick.Invoke();
        }
    }
}
