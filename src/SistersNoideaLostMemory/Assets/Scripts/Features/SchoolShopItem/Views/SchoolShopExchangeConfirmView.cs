/*
 * Confirmation modal for a school shop exchange. It shows the item and its formatted price, and
 * runs the caller's submit action when the player confirms.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SchoolShopExchangeConfirmView : TweenView
{
    [SerializeField]
    SchoolShopItemViewModel schoolShopItemViewModel;
    [SerializeField]
    UILabel message;
    [SerializeField]
    UILabel exchangeableCostumeRemainCount;

    Action onSubmit;

    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/SchoolShopItem/SchoolShopExchangeConfirmView"); } }

    public void Initialize(SchoolShopItem schoolShopItem, Dictionary<string, Asset> assetDictionary, Action onSubmit)
    {
        this.onSubmit = onSubmit;
        this.schoolShopItemViewModel.BindEntityToView(assetDictionary, schoolShopItem);
        UIUtil.TrySetText(this.message, string.Format(AppLocalization.Dictionary.SchoolShopItemExchangeConfirmMessageFormat, TextUtil.NumberFormat(schoolShopItem.Price)));

        // The remaining-costume label stays hidden until UpdateExchangeableCostumeRemainCount is
        // called, so callers that never call it show no count.
        UIUtil.TrySetActive(this.exchangeableCostumeRemainCount, false);
    }

    public void UpdateExchangeableCostumeRemainCount(int exchangeableCostumeRemainCount)
    {
        UIUtil.TrySetText(this.exchangeableCostumeRemainCount, exchangeableCostumeRemainCount);
        UIUtil.TrySetActive(this.exchangeableCostumeRemainCount, true);
    }

    public void OnClickSubmit()
    {
        // With a null onSubmit, pressing submit does nothing.
        if (this.onSubmit != null) {
            this.onSubmit.Invoke ();
        }
    }
}
