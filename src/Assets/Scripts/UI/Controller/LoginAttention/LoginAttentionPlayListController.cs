/*
 * Lists the days of one login event and replays a chosen day. onWillAppear fetches the event
 * detail from the server by the id parameter and holds the transition until the response arrives.
 * onAppear fills the header, view model, external link button and scroll list from that response.
 * Tapping a day requests that day's data, opens a LoginAttentionPlayController in history mode,
 * plays it, then removes it and restarts this controller's BGM.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// ログインイベントの再生リストコントローラー
/// </summary>
public class LoginAttentionPlayListController : AppPrefabController
{
    public class ParameterKey
    {
        public static readonly string LoginAttentionId = "LoginAttentionId";
    }
    public static string PrefabDirPath
    {
        get { return "Prefabs/LoginAttention"; }
    }
    public static string PrefabName
    {
        get { return "LoginAttentionPlayListController"; }
    }

    protected override string BGMAssetCode
    {
        get { return PreloadAssetCodes.BGMMain; }
    }

    [SerializeField]
    private Header header;

    [SerializeField]
    private LoginAttentionViewModel loginAttentionViewModel;

    [SerializeField]
    private ListScrollView scrollView;

    [SerializeField]
    private LoginAttentionScrollViewItem scrollViewItemPrefab;

    [SerializeField]
    private LoginAttentionScrollViewItem lockedScrollViewItemPrefab;

    [SerializeField]
    private ExternalURLButton externalURLButton;

    /// <summary>
    /// Set by the detail request in onWillAppear; onAppear and every later method read it, so none
    /// of them may run before that request succeeds.
    /// </summary>
    private LoginAttentionDetailResponse response;

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        int loginAttentionId = controllerParameter.GetValue<int>(ParameterKey.LoginAttentionId);

        CommunicateServerOnWillAppear(new LoginAttentionDetailRequest(loginAttentionId), (_response) =>
        {
            // Completion is signalled only after the response is stored, so onAppear always sees
            // it.
            response = _response as LoginAttentionDetailResponse;

            completion(ControllerTransitionStatus.Completed);
        }, completion);
    }

    public override void onAppear()
    {
        header.SetParentTitle(response.LoginAttentionGroup.Name);
        header.SetTitle(response.LoginAttention.Name);

        loginAttentionViewModel.BindEntityToView(response.AssetDictionary, response.LoginAttention);

        externalURLButton.Initialize(response.LoginAttention.PlayListExternalURLButtonText1, response.LoginAttention.PlayListExternalURL1);

        SetUpScrollView();
    }

    private void SetUpScrollView()
    {
        var scrollViewItems = new List<UIWidget>();
        // Days are 1-based, one item for each entry in StoryIdMap.Map; with 7 entries, days 1 to 7
        // are created.
        for (int day = 1; day <= response.LoginAttention.StoryIdMap.Map.Count; day++)
        {
            UIWidget widget = CreateScrollViewItem(day);
            scrollViewItems.Add(widget);
        }

        scrollView.Initialize(scrollViewItems, null);
    }

    private UIWidget CreateScrollViewItem(int day)
    {
        // Days up to PublishedDayCount use the normal prefab and the rest the locked one; with 7
        // days and PublishedDayCount 3, days 4 to 7 are locked.
        GameObject prefab = lockedScrollViewItemPrefab.gameObject;
        if (day <= response.LoginAttention.PublishedDayCount)
        {
            prefab = scrollViewItemPrefab.gameObject;
        }

        GameObject go = GameObjectUtil.CreateGameObject(prefab, scrollView.gameObject);
        LoginAttentionScrollViewItem scrollViewItem = go.GetComponent<LoginAttentionScrollViewItem>();
        // Every item, locked or not, receives PlayLoginAttention as its tap callback with its own
        // day number.
        scrollViewItem.Initialize(day, PlayLoginAttention);

        return go.GetComponent<UIWidget>();
    }

    /// <summary>
    /// Three chained steps: read the day from the server, add the play controller with that data,
    /// then play it; readAPIResponse and playController carry results between steps.
    /// </summary>
    private void PlayLoginAttention(int day)
    {
        LoginAttentionReadResponse readAPIResponse = null;
        LoginAttentionPlayController playController = null;

        ActionChainManager action = ActionChainManager.Create(gameObject);

        action.Add((_completion) =>
        {
            var readAPIRequest = new LoginAttentionReadRequest(response.LoginAttention.Id, day);
            CommunicateServer(readAPIRequest, (_response) =>
            {
                readAPIResponse = _response as LoginAttentionReadResponse;

                _completion();
            });
        });

        action.Add((_completion) =>
        {
            ControllerParameter parameter = new ControllerParameter();
            parameter.Add(LoginAttentionPlayController.ParameterKey.LoginAttentionOneDay, readAPIResponse.LoginAttentionOneDay);
            // Passing true as IsPlayAsHistory makes the play controller skip the login bonus
            // dialog.
            parameter.Add(LoginAttentionPlayController.ParameterKey.IsPlayAsHistory, true);
            parameter.Add(LoginAttentionPlayController.ParameterKey.Assets, readAPIResponse.AssetDictionary);

            AppApplication.AddController<LoginAttentionPlayController>(parameter, (_controller) =>
            {
                playController = _controller as LoginAttentionPlayController;

                _completion();
            });
        });

        action.Add(() =>
        {
            playController.Play(() =>
            {
                // After playback the play controller is removed and BGM is restarted from this
                // controller's BGMAssetCode.
                AppApplication.RemoveController(playController);

                PlayBGM();
            });
        });

        action.Execute();
    }
}
