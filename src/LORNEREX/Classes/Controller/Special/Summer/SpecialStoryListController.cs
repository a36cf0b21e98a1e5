/*
 * Shows the story list of one special campaign. onWillAppear reads the list id from the controller
 * parameter, requests that list from the server and stores the response before reporting
 * completion, so onAppear and PlayBGM can read response directly. onAppear sets the background and
 * header title, then adds a StoryListView. That view's reload callback asks the server for the
 * same id again and pushes the new response through UpdateView, which refills the same view
 * instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

/// <summary>
/// キミト・最後の夏休み履歴
/// </summary>
public class SpecialStoryListController : AppPrefabController
{
    /// <summary>
    /// コントローラパラメータキー
    /// </summary>
    public class ParameterKey
    {
        /// <summary>
        /// Callers must put the int list id under this key, because onWillAppear reads it with
        /// GetValue&lt;int&gt;.
        /// </summary>
        public static readonly string SpecialListId = "SpecialListId";
    }

    [SerializeField] private Header header;         // ヘッダー

    /// <summary>
    /// Kept from onWillAppear so that Reload asks for the same list again.
    /// </summary>
    private int specialListId;
    /// <summary>
    /// Replaced on every reload, so UpdateView always reads whichever response arrived last.
    /// </summary>
    private SpecialStoryListResponse response;
    private StoryListView listView;

    #region Override
    public static string PrefabDirPath { get { return "Prefabs/Special"; } }
    public static string PrefabName    { get { return "SpecialStoryListController"; } }

    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        specialListId = controllerParameter.GetValue<int>(SpecialStoryListController.ParameterKey.SpecialListId);
        SpecialStoryListRequest request = new SpecialStoryListRequest(specialListId);
        CommunicateServerOnWillAppear(request, onSuccess: (ServerResponse _response) =>
        {
            response = _response as SpecialStoryListResponse;
            completion.Invoke(ControllerTransitionStatus.Completed);
        }, switchCompletion: completion);
    }

    public override void onAppear()
    {
        // The background is only set when the response names a texture code; otherwise the
        // prefab's own background stays.
        if (!string.IsNullOrEmpty(response.BackgroundAssetCode))
        {
            UIUtil.TrySetTexture(backgroundTexture, response.AssetDictionary, response.BackgroundAssetCode);
        }

        header.SetTitle(response.CampaignName);

        listView = AddView<StoryListView>(StoryListView.Prefab, LayerDefine.LayerDepth.UILayerL1);
        // Reload is given null, so nothing extra runs after the view refreshes.
        listView.OnReload = () =>
        {
            Reload(null);
        };

        UpdateView();
    }

    public override void PlayBGM()
    {
        // NOTE: 指定BGMが無い場合はデフォルト再生
        if (string.IsNullOrEmpty(response.BgmAssetCode))
        {
            base.PlayBGM();
        }
        else
        {
            CommonAudioPlayer.PlayBGM(response.BgmAssetCode);
        }
    }
    #endregion Override

    /// <summary>
    /// ビュー更新
    /// </summary>
    private void UpdateView()
    {
        // The locked view type and false are fixed for every call, and only the list data comes
        // from response. Stories.Count is passed as the total, so the count the view receives
        // always equals the number of stories returned.
        listView.Initialize(
            StoryListView.UnReleaseViewType.Locked,
            false,
            AppLocalization.Dictionary.StoryList,
            response.StoryIds,
            response.UnreadStoryIds,
            response.Stories.Count,
            response.Stories,
            response.UserReleasedStories
        );
    }

    /// <summary>
    /// 再ロード
    /// </summary>
    private void Reload(Action completion)
    {
        SpecialStoryListRequest request = new SpecialStoryListRequest(specialListId);
        CommunicateServer(request, (ServerResponse _response) =>
        {
            response = _response as SpecialStoryListResponse;
            UpdateView();
            // completion is optional; the only caller in this class passes null.
            if (completion != null)
                completion();
        });
    }
}
