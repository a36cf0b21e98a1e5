/*
 * A selectable row for a management activity. It binds the activity and completed count, exposes
 * the activity it shows, forwards clicks to onClickSelect, and switches between yellow and blue
 * sprites through SetNowSelecting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ManagementActivityScrollViewItem : MonoBehaviour
{
    [SerializeField]
    private UIButton button;
    [SerializeField]
    private UISprite headerSprite;
    [SerializeField]
    private ManagementActivityViewModel managementActivityViewModel;
    [SerializeField]
    private UILabel totalCompletedCount;

    private Action onClickSelect;

    public ManagementActivity ManagementActivity { get; private set; }

    public void Initialize(ManagementActivity managementActivity, UserManagementActivity userManagementActivity, Dictionary<string, Asset> assetDictionary, Action onClickSelect)
    {
        this.ManagementActivity = managementActivity;
        this.onClickSelect = onClickSelect;

        managementActivityViewModel.BindEntityToView(assetDictionary, managementActivity);
        // Unlike the list row, this reads TotalCompletedCount without a null check, so
        // userManagementActivity must not be null.
        GameKit.UIUtil.TrySetText(totalCompletedCount, string.Format(AppLocalization.Dictionary.CountFormat, userManagementActivity.TotalCompletedCount));
    }

    public void OnClickSelect()
    {
        if (onClickSelect != null)
        {
            onClickSelect();
        }
    }

    /// <summary>
    /// true gives the yellow button and header sprites, false the blue ones. Neither changes the
    /// stored activity.
    /// </summary>
    public void SetNowSelecting(bool selecting)
    {
        if(selecting)
        {
            button.normalSprite = "9s_btn_live_yellow";
            headerSprite.spriteName = "list_yellow_top";
        }
        else
        {
            button.normalSprite = "9s_btn_live_blue";
            headerSprite.spriteName = "list_blue_top";
        }
    }
}
