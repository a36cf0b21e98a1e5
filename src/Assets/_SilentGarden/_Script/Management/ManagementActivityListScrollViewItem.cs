/*
 * A list row that binds a management activity and shows how many times it was completed. A null
 * user record counts as 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManagementActivityListScrollViewItem : MonoBehaviour
{
    [SerializeField]
    private ManagementActivityViewModel managementActivityViewModel;
    [SerializeField]
    private UILabel totalCompletedCount;

    public void Initialize(ManagementActivity managementActivity, UserManagementActivity userManagementActivity, Dictionary<string, Asset> assetDictionary)
    {
        managementActivityViewModel.BindEntityToView(assetDictionary, managementActivity);

        var count = 0;
        if (userManagementActivity != null)
        {
            count = userManagementActivity.TotalCompletedCount;
        }
        GameKit.UIUtil.TrySetText(totalCompletedCount, string.Format(AppLocalization.Dictionary.CountFormat, count));
    }
}
