/*
 * Modal explaining how to unlock a shop background. It shows the background in the given time
 * type, the caller's condition message, and a line naming the background.
 */
using System.Collections.Generic;
using UnityEngine;

public class SchoolShopExchangeConditionView : TweenView
{
    [SerializeField]
    BackgroundViewModel backgroundViewModel;
    [SerializeField]
    UILabel messageExchangeCondition;
    [SerializeField]
    UILabel messageDefaultBackground;

    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/SchoolShopItem/SchoolShopExchangeConditionView"); } }

    public void Initialize(Background background, Background.TimeType timeType, string message, Dictionary<string, Asset> assetDictionary)
    {
        this.backgroundViewModel.BindEntityToView(assetDictionary, background, timeType);
        UIUtil.TrySetText(this.messageExchangeCondition, message);
        // The name uses the background's default time type, not the timeType passed in.
        UIUtil.TrySetText(this.messageDefaultBackground, string.Format(AppLocalization.Dictionary.SchoolShopItemExchangeConditionEventTypeMessageFormatDefaultBackground, background.NameWithTermType(background.DefaultTimeType)));
    }
}
