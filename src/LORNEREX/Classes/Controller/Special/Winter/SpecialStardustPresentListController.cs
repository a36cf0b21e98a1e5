/*
 * Shows the gift list of a collaboration event as a scrollable set of items. onWillAppear fetches
 * the presents for the event id in the parameter. UpdateView then rebuilds a StoryId lookup of
 * released stories, binds the event data and builds one scroll item per present. When the server
 * reports an unlocked story, it also opens the unlock modal. Reading an item or finishing that
 * modal both call Reload, which requests the same event again and runs UpdateView once more.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// ギフト一覧画像
/// </summary>
public class SpecialStardustPresentListController : AppPrefabController
{
    [SerializeField]    private CollaboEventViewModel  viewModel;      // コラボイベントView
    [SerializeField]    private ListScrollView         scrollView;     // ギフト収集枠ビュー
    [SerializeField]    private CollaboEventPresentScrollViewItem scrollViewItemPrefab;    // コラボイベントギフトスクロールビューアイテム

    private CollaboEventPresentsResponse response;
    /// <summary>
    /// ユーザー配信ストーリーマップ key=StoryId
    /// </summary>
    private Dictionary<int, UserReleasedStory> userReleasedStoryMap;

    #region Override
    public static string PrefabDirPath { get { return "Prefabs/Special"; } }
    public static string PrefabName    { get { return "SpecialStardustPresentListController"; } }

    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        // The id is read under CollaboEventTopController's key, so the caller must store it under
        // that key's string.
        int collaboEventId = controllerParameter.GetValue<int>(CollaboEventTopController.ParameterKey.CollaboEventId);
        CollaboEventPresentsRequest request = new CollaboEventPresentsRequest(collaboEventId);
        CommunicateServerOnWillAppear(request, onSuccess: (ServerResponse _response) =>
        {
            response = _response as CollaboEventPresentsResponse;
            completion.Invoke(ControllerTransitionStatus.Completed);
        }, switchCompletion: completion);
    }

    public override void onAppear()
    {
        UpdateView();
    }
    #endregion Override

    /// <summary>
    /// ビューのリロード
    /// </summary>
    private void Reload()
    {
        // Uses the event id from the last response rather than the parameter, so Reload needs a
        // stored response.
        CollaboEventPresentsRequest request = new CollaboEventPresentsRequest(response.CollaboEvent.Id);
        CommunicateServer(request, (ServerResponse _response) =>
        {
            response = _response as CollaboEventPresentsResponse;
            UpdateView();
        });
    }

    /// <summary>
    /// ビュー更新
    /// </summary>
    private void UpdateView()
    {
        // Rebuilt on every update so entries from an earlier response don't survive a reload, and
        // it is filled before SetUpScrollView creates the items that look it up.
        userReleasedStoryMap = new Dictionary<int, UserReleasedStory>();
        if (response.UserReleasedPresentStories != null)
        {
            response.UserReleasedPresentStories.ForEach( _userReleasedStory =>
            {
                // Dictionary.Add throws on a repeated StoryId, so each story may appear only once
                // in the server list.
                userReleasedStoryMap.Add(_userReleasedStory.StoryId, _userReleasedStory);
            });
        }
        viewModel.BindEntityToView(response.AssetDictionary, response.CollaboEvent);
        SetUpScrollView();

        // The modal opens after the list is built. Finishing it calls Reload, which opens it again
        // if the next response still carries UnlockedStory.
        if (response.UnlockedStory != null)
        {
            ShowUnlockStoryView(response.UnlockedStory);
        }
    }

    /// <summary>
    /// スクロールビュー初期化
    /// </summary>
    public void SetUpScrollView()
    {

        List<UIWidget> widgets = new List<UIWidget>();
        // Scroll target rule: the first cleared present not yet received, else the last cleared
        // one, else none. Example: A cleared and received, B and C cleared but not received, D not
        // cleared gives B. If all cleared presents were received, the target is C.
        CollaboEventPresentScrollViewItem lastReceivableItem = null;
        CollaboEventPresentScrollViewItem lastClearedItem = null;
        foreach (CollaboEventPresent collaboEventPresent in response.CollaboEventPresents)
        {
            CollaboEventPresentScrollViewItem item = CreateScrollViewItem(collaboEventPresent);
            if (item.IsCleared)
            {
                lastClearedItem = item;
                // Only the first receivable item is kept, because later ones fail the null check.
                if (!item.IsReceived && lastReceivableItem == null)
                {
                    lastReceivableItem = item;
                }
            }

            UIWidget widget = item.GetComponent<UIWidget>();
            widgets.Add(widget);
        }

        UIWidget targetWidget = null;
        if (lastReceivableItem != null)
        {
            targetWidget = lastReceivableItem.GetComponent<UIWidget>();
        }
        else if (lastClearedItem != null)
        {
            targetWidget = lastClearedItem.GetComponent<UIWidget>();
        }
        // targetWidget is null when no present is cleared.
        scrollView.Initialize(widgets, targetWidget);
    }

    /// <summary>
    /// ギフト収集枠生成
    /// </summary>
    private CollaboEventPresentScrollViewItem CreateScrollViewItem(CollaboEventPresent collaboEventPresent)
    {
        // Each item is created as a child of this controller's GameObject.
        GameObject scrollViewItemGo = GameObjectUtil.CreateGameObject(scrollViewItemPrefab.gameObject, this.gameObject);
        CollaboEventPresentScrollViewItem item = scrollViewItemGo.GetComponent<CollaboEventPresentScrollViewItem>();
        item.Initialize(collaboEventPresent, response.CollaboEventUser, response.AssetDictionary);
        // アイテムの既読取得が完了したとき
        item.ReadCompletion = ()=>
        {
            // Reading any single item refreshes the whole screen from the server.
            Reload();
        };

        UserReleasedStory userReleasedStory = null;
        // Only story contents look up a released-story entry. Other content types, and stories
        // missing from the map, leave UserReleasedStory unset.
        switch (collaboEventPresent.Content.ContentType)
        {
            case Content.Type.Story:
                {
                    if (userReleasedStoryMap.TryGetValue(collaboEventPresent.Content.Story.Id, out userReleasedStory))
                    {
                        item.UserReleasedStory = userReleasedStory;
                    }
                }
                break;
        }

        return item;
    }

    /// <summary>
    /// 開放ストーリー表示View
    /// </summary>
    private void ShowUnlockStoryView(Story story)
    {
        UnlockStoryView view = PresentModalView<UnlockStoryView>(UnlockStoryView.Prefab);
        view.SetMainStory(story.Chapter, story, false);
        view.PlayAnimation();
        view.OnStoryComplete = () =>
        {
            // When the unlocked story finishes, the list is fetched again so its new state is
            // shown.
            Reload();
        };
    }
}
