/*
 * Shows an owned item's count through a localized format. Only when the entity has an Item does it
 * also set the suffix label and the icon sprite name.
 */
using UnityEngine;

public class UserItemViewModel : UserItemViewModelBase
{
    [SerializeField]
    UISprite icon;

    [SerializeField]
    UILabel count;

    [SerializeField]
    UILabel countSuffix;

    protected override void AfterBindEntityToView()
    {
        GameKit.UIUtil.TrySetText(count, string.Format(AppLocalization.Dictionary.ItemHavingCountFormat, entity.ItemsCount));
        if (entity.Item != null)
        {
            GameKit.UIUtil.TrySetText(countSuffix, entity.Item.Suffix);
            if (icon != null)
            {
                icon.spriteName = entity.Item.SpriteName;
            }
        }
    }
}
