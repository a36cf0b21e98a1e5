/*
 * Shows the rewards of one collaboration event in a scroll view and scrolls to the entry the
 * player most likely needs next. onWillAppear fetches the event's presents, using the event id
 * that the top screen stores under CollaboEventTopController.ParameterKey.CollaboEventId. It also
 * indexes the player's released present stories by story id. onAppear then binds the event to the
 * view model and builds one scroll item per present. The response and the story map are shared
 * state filled by onWillAppear, so onAppear and item creation must run only after its completion
 * callback has fired.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アプリの配布物リストコントローラー
/// </summary>
public class CollaboEventPresentListController : AppPrefabController
{
    // Prefabのパス
    public static string PrefabDirPath { get { return "Prefabs/Campaign"; } }

    // Prefabの名前
    public static string PrefabName { get { return "CollaboEventPresentListController"; } }

    // データ
    [SerializeField]
    CollaboEventViewModel viewModel = null;

    // スクロールビュー
    [SerializeField]
    ListScrollView scrollView = null;

    // スクロールビューの中に表示するアイテムのカスタムPrefab
    [SerializeField]
    CollaboEventPresentScrollViewItem scrollViewItemPrefab = null;

    /// <summary>
    /// Held between onWillAppear and onAppear; item creation reads its user, its asset dictionary
    /// and its present list.
    /// </summary>
    CollaboEventPresentsResponse response;
    /// <summary>
    /// Maps a story id to the player's released story. Each StoryId in the response must be unique,
    /// because Dictionary.Add throws on a repeated key. A null list in the response leaves the map
    /// empty rather than null.
    /// </summary>
    Dictionary<int, UserReleasedStory> userReleasedStoryMap;

    // overrides

    public override void onWillAppear(GameKit.ControllerParameter controllerParameter, Action<GameKit.IControllerTransitionStatus> completion)
    {
        int collaboEventId = controllerParameter.GetValue<int>(CollaboEventTopController.ParameterKey.CollaboEventId);
        var request = new CollaboEventPresentsRequest(collaboEventId);

        CommunicateServerOnWillAppear(request, (ServerResponse _response) =>
        {
            response = _response as CollaboEventPresentsResponse;

            userReleasedStoryMap = new Dictionary<int, UserReleasedStory>();
            if (response.UserReleasedPresentStories != null)
            {
                response.UserReleasedPresentStories.ForEach(_userReleasedStory => {
                    userReleasedStoryMap.Add(_userReleasedStory.StoryId, _userReleasedStory);
                });
            }

            // 完了
            completion(GameKit.ControllerTransitionStatus.Completed);

        }, completion);
    }

    public override void onAppear()
    {
        // 画面に反映
        viewModel.BindEntityToView(response.AssetDictionary, response.CollaboEvent);

        SetUpScrollView();
    }

    // public methods

    // スクロールビューを生成する
    public void SetUpScrollView()
    {
        // Scroll items keep the order of response.CollaboEventPresents. The focus item is the
        // first cleared present not yet received; when there is none, the last cleared present is
        // used.
        var widgets = new List<UIWidget>();

        CollaboEventPresentScrollViewItem firstUnreceivedItem = null;
        CollaboEventPresentScrollViewItem lastClearedItem = null;

        foreach (var collaboEventPresent in response.CollaboEventPresents)
        {
            // ScrollViewに表示するアイテムを生成
            var item = CreateScrollViewItem(collaboEventPresent);

            if(item.IsCleared)
            {
                // lastItemとして更新
                lastClearedItem = item;

                // Example: A is cleared and received, B and C are cleared but not received, and D
                // is not cleared. That gives B as focus and C as last cleared. If B and C had also
                // been received, C would become the focus.
                if(!item.IsReceived && firstUnreceivedItem == null)
                {
                    // firstItemの設定
                    firstUnreceivedItem = item;
                }
            }

            // Cell応答幅、高さ計算用のWidgetを取得
            UIWidget widget = item.GetComponent<UIWidget>();

            // Widgetを格納
            widgets.Add(widget);
        }

        UIWidget currentItemWidget = null;
        if(firstUnreceivedItem != null)
        {
            currentItemWidget = firstUnreceivedItem.GetComponent<UIWidget>();
        }
        else if (lastClearedItem != null)
        {
            // すべてのアイテムを受け取っている場合lastClearedItemを最初の推しアイテムする
            currentItemWidget = lastClearedItem.GetComponent<UIWidget>();
        }

        // With no cleared present, both candidates stay null and a null focus widget is passed.
        scrollView.Initialize(widgets, currentItemWidget);
    }

    // scrollviewに表示するアイテムを生成する
    CollaboEventPresentScrollViewItem CreateScrollViewItem(CollaboEventPresent collaboEventPresent)
    {
        // ScrollViewに表示するアイテムを生成
        GameObject scrollViewItemObject = GameKit.GameObjectUtil.CreateGameObject(scrollViewItemPrefab.gameObject, this.gameObject);
        CollaboEventPresentScrollViewItem item = scrollViewItemObject.GetComponent<CollaboEventPresentScrollViewItem>();

        // 初期化
        item.Initialize(collaboEventPresent, response.CollaboEventUser, response.AssetDictionary);

        UserReleasedStory userReleasedStory = null;
        // Only story-type content gets extra data. Other content types keep only what Initialize
        // gave them, and a story with no matching released entry leaves UserReleasedStory unset.
        switch(collaboEventPresent.Content.ContentType)
        {
            // ストーリータイプの場合
            case Content.Type.Story:
                // ユーザーストーリーが一致するものを設定する
                if(userReleasedStoryMap.TryGetValue(collaboEventPresent.Content.Story.Id, out userReleasedStory))
                {
                    item.UserReleasedStory = userReleasedStory;
                }
                break;
        }

        return item;
    }
}
