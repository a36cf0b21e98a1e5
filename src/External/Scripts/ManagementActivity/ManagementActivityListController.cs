/*
 * Lists management activities. onWillAppear requests the list and completes the transition only
 * after the response is stored. onAppear then creates one scroll item per activity. An activity
 * gets the normal prefab when the user has a matching entry and the locked prefab otherwise, and
 * the scroll bar is shown only when there is at least one item.
 */
using GameKit;
using System.Collections.Generic;
using UnityEngine;

public class ManagementActivityListController : AppPrefabController
{
    [SerializeField] ListScrollView scrollView;
    [SerializeField] ManagementActivityListScrollViewItem scrollViewItemPrefab;
    [SerializeField] ManagementActivityListScrollViewItem lockedScrollViewItemPrefab;
    [SerializeField] UIScrollBar scrollBar;
    /// <summary>
    /// Filled in onWillAppear's callback and read by the scroll view setup; it is null if the
    /// server returns another response type.
    /// </summary>
    ManagementActivityListResponse response;

    #region ------ Prefab
    public static string PrefabDirPath
    {
        get
        {
            return "Prefabs/Management";
        }
    }

    public static string PrefabName
    {
        get
        {
            return "ManagementActivityListController";
        }
    }
    #endregion

    protected override string BGMAssetCode
    {
        get
        {
            return PreloadAssetCodes.BGMMain;
        }
    }

    public override void onWillAppear(ControllerParameter controllerParameter, System.Action<IControllerTransitionStatus> completion)
    {
        ManagementActivityListRequest managementActivityListRequest = new ManagementActivityListRequest();
        CommunicateServerOnWillAppear(managementActivityListRequest, (ServerResponse _response) => {
            response = _response as ManagementActivityListResponse;
            completion(ControllerTransitionStatus.Completed);
        }, completion);
    }

    public override void onAppear()
    {
        SetupScrollView();
    }

    private void SetupScrollView()
    {
        List<UIWidget> widgets = new List<UIWidget>();
        // The item order follows the enumeration order of the dictionary's Values.
        foreach(ManagementActivity managementActivity in response.ManagementActivityMap.Values)
        {
            UserManagementActivity userManagementActivity = null;
            // When the user has no entry for this id, TryGetValue leaves the value null, and the
            // item is then built from the locked prefab.
            response.UserManagementActivityMap.TryGetValue(managementActivity.Id, out userManagementActivity);
            UIWidget widget = CreateScrollViewItem(managementActivity, userManagementActivity);
            widgets.Add(widget);
        }

        scrollView.Initialize(widgets);
        // With zero activities, the scroll bar is deactivated.
        UIUtil.TrySetActive(scrollBar, (widgets.Count > 0));
    }

    private UIWidget CreateScrollViewItem(ManagementActivity managementActivity, UserManagementActivity userManagementActivity)
    {
        
        GameObject gameObject = null;
        if (userManagementActivity != null)
        {
            gameObject = GameObjectUtil.CreateGameObject(
                scrollViewItemPrefab.gameObject, scrollView.gameObject);
        } else
        {
            gameObject = GameObjectUtil.CreateGameObject(
                lockedScrollViewItemPrefab.gameObject, scrollView.gameObject);
        }
        ManagementActivityListScrollViewItem scrollViewItem = gameObject.GetComponent<ManagementActivityListScrollViewItem>();
        // The user activity is null for locked items, so Initialize must handle null.
        scrollViewItem.Initialize(managementActivity, userManagementActivity, response.AssetDictionary);
        return gameObject.GetComponent<UIWidget>();
    }
}
