/*
 * Shows a scrolling grid of background icons that the user can pick from, filter and unlock, plus
 * a panel for choosing the time type of the current background. Initialize must be called first
 * with the current selection. WillShow then fetches the list from the server on first use and
 * builds the rows; on later calls it only recomputes visibility. An icon tap either changes the
 * selection through onSelect or opens a release dialog. The dialog's release button sends a
 * request and then updates the ticket item, userBackgroundMap and every icon row. Applying a
 * filter rebuilds the rows from userBackgroundMap using selectedMap.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class BackgroundListView : MonoBehaviour
{
    [SerializeField]
    VisibleChangeItemSizeListScrollView scrollView;
    [SerializeField]
    UIScrollBar scrollBar;
    [SerializeField]
    BackgroundIconListScrollViewItem iconListScrollViewItemPrefab;
    [SerializeField]
    UserItemViewModel itemViewModel;
    [SerializeField]
    UIWidget rootWidget;
    /// <summary>
    /// Receives the chosen texture asset and a continuation to invoke once it is applied;
    /// ChangeSelected commits the new selection only inside that continuation.
    /// </summary>
    Action<Asset, Action> onSelect;
    BackgroundListResponse response;
    /// <summary>
    /// Every background from the server, keyed to the user's record for it; a null value means the
    /// background is not released yet.
    /// </summary>
    Dictionary<Background, UserBackground> userBackgroundMap;
    BackgroundSelectTimeTypeView selectTimeTypeView;
    /// <summary>
    /// One entry per icon row, each holding up to the prefab's Capacity icons; OnClickRelease and
    /// ChangeSelected walk this list.
    /// </summary>
    List<BackgroundIconListScrollViewItem> scrollViewItems;
    Dictionary<string, Asset> assets;
    /// <summary>
    /// The user's release ticket item, replaced by each list response and each release response.
    /// </summary>
    UserItem releaseItem;
    List<FilteringOption> filteringOptions;
    /// <summary>
    /// Filter choices per option, set by FilteringView; IsShow uses only the first value of each
    /// list, and a null or empty map means no filtering.
    /// </summary>
    Dictionary<FilteringOption, List<int>> selectedMap;

    public Background Selected { get; private set; }
    public Background.TimeType TimeTypeSelected { get; private set; }

    public void Initialize(Background selected, Background.TimeType timeTypeSelected, Action<Asset, Action> onSelect)
    {
        Selected = selected;
        TimeTypeSelected = timeTypeSelected;
        this.onSelect = onSelect;
    }

    public void WillShow(Action<bool> completion)
    {
        // Passed to completion at the end of the chain: true after a reload, or the server result
        // on first load.
        bool result = false;
        ActionChainManager actionChainManager = ActionChainManager.Create(gameObject);
        // Once the scroll view exists the data is already loaded, so visibility is recomputed
        // instead of fetching again.
        if (scrollView.IsInitialized)
        {
            actionChainManager.Add(() =>
                {
                    // サーバーからデータを取ってきた時に画面外判定のやり直しも入る
                    // なので、その処理を強制させてスクロール位置を正確にしている
                    scrollView.ReloadVisibleState();
                    result = true;
                }
            );
        }
        else
        {
            // This form waits for _completion, so the final step sees the server result rather
            // than the initial false.
            actionChainManager.Add((_completion) =>
            {
                GetFromServer((_result) =>
                {
                    result = _result;
                    _completion();
                });
            });
        }
        actionChainManager.Add(() => completion(result));
        actionChainManager.Execute();
    }

    public void Show()
    {
        UIUtil.TrySetActive(rootWidget, true);
    }

    public void Hide()
    {
        UIUtil.TrySetActive(rootWidget, false);
    }

    void GetFromServer(Action<bool> completion)
    {
        // Both failure callbacks report false and leave the fields from any earlier load
        // unchanged.
        this.ParentController().CommunicateServer(new BackgroundListRequest(), Loading.LoadingViewType.Normal, (_response) =>
            {
                response = _response as BackgroundListResponse;
                // Must follow the response assignment, because CreateFilteringOptions reads the
                // response's tag maps.
                filteringOptions = CreateFilteringOptions();
                // サーバーレスポンスからデータを取ってくる
                assets = response.AssetDictionary;
                userBackgroundMap = response.UserBackgroundMap;
                releaseItem = response.UserItem;
                itemViewModel.BindEntityToView(releaseItem);

                // Runs after assets and userBackgroundMap are set, because the rows and the
                // time-type panel read them; Selected must already be set through Initialize.
                SetUpScrollView();
                var userBackground = FindUserBackgroundByBackgroundId(Selected.Id);
                UpdateSelectTimeTypeView(Selected, userBackground);
                completion(true);
            },
            () => completion(false),
            (_response) => completion(false)
        );
    }

    void UpdateSelectTimeTypeView(Background background, UserBackground userBackground)
    {
        // The new panel is created before the old one is destroyed, and this local shadows the
        // field until it is stored below.
        var timeTypeViewObject = GameObjectUtil.CreateGameObject(BackgroundSelectTimeTypeView.Prefab, rootWidget.gameObject);
        var selectTimeTypeView = timeTypeViewObject.GetComponent<BackgroundSelectTimeTypeView>();
        // The callback keeps the userBackground passed here, so a time-type change reuses the same
        // owned record.
        selectTimeTypeView.Initialize(background, userBackground, Selected.Id, TimeTypeSelected, assets, (_background, _timeType) =>
            {
                ChangeSelected(_background, userBackground, _timeType);
            }
        );
        if (this.selectTimeTypeView != null)
        {
            UnityEngine.Object.Destroy(this.selectTimeTypeView.gameObject);
        }
        this.selectTimeTypeView = selectTimeTypeView;
    }

    /// <summary>
    /// Groups the visible backgrounds into chunks of Capacity and builds one row per chunk. For
    /// example, with Capacity 4 and ten visible backgrounds, rows are flushed when loopCount
    /// reaches 4 and 8, and the last two backgrounds form a third row after the loop. selectedItem
    /// is the row that holds the current background and is handed to the scroll view.
    /// </summary>
    void SetUpScrollView()
    {
        scrollViewItems = new List<BackgroundIconListScrollViewItem>();
        var scrollViewItemWidgets = new List<UIWidget>();
        var contains = false;
        UIWidget selectedItem = null;
        var selectedChunk = new Dictionary<Background, UserBackground>();
        // Counts only shown backgrounds, because filtered ones skip the increment, so every row
        // except the last is full.
        var loopCount = 1;
        foreach (var item in userBackgroundMap)
        {
            var background = item.Key;
            var userBackground = item.Value;
            // 表示条件に引っかからなければ表示しない
            if (!IsShow(background, userBackground)) continue;
            // selectedChunkに含まれるデータはアイコンになるデータ
            selectedChunk.Add(background, item.Value);
            // 現在の背景がアイコンに表示されているか
            if (background.Id == Selected.Id)
            {
                // Stays true from here on, so the first row flushed afterwards is the one holding
                // this background and becomes selectedItem.
                contains = true;
            }
            if ((loopCount % iconListScrollViewItemPrefab.Capacity) == 0)
            {
                // アイコン表示用のwidgetを単独で作る
                var scrollViewItem = CreateIconScrollViewItem(selectedChunk);
                scrollViewItems.Add(scrollViewItem);
                var scrollViewItemWidget = scrollViewItem.GetComponent<UIWidget>();
                scrollViewItemWidgets.Add(scrollViewItemWidget);
                if (selectedItem == null && contains)
                {
                    selectedItem = scrollViewItemWidget;
                }
                // Emptied so the next chunk starts from zero entries.
                selectedChunk.Clear();
            }
            loopCount++;
        }
        // ループ終了後にまだ追加されたデータが残っていたら
        if (!DictionaryUtil.IsNullOrEmpty(selectedChunk))
        {
            var scrollViewItem = CreateIconScrollViewItem(selectedChunk);
            scrollViewItems.Add(scrollViewItem);
            var scrollViewItemWidget = scrollViewItem.GetComponent<UIWidget>();
            scrollViewItemWidgets.Add(scrollViewItemWidget);
            if (selectedItem == null && contains)
            {
                selectedItem = scrollViewItemWidget;
            }
        }

        // The callback applies the visible state that the scroll view reports for each row to that
        // row's icons.
        scrollView.Initialize(scrollViewItemWidgets, selectedItem, (_widget, _state) =>
            {
                var item = _widget.GetComponent<BackgroundIconListScrollViewItem>();
                item.SetVisible(_state);
            }
        );
        // Hides the scroll bar when filtering leaves no rows.
        UIUtil.TrySetActive(scrollBar, scrollViewItemWidgets.Count > 0);
    }

    /// <summary>
    /// Returns true only if the background passes every active filter, and an option with no chosen
    /// value is skipped. For Segmented, value 0 keeps released backgrounds, 1 keeps unreleased
    /// ones, and any other value passes. TextTagOne keeps backgrounds whose TextTagIds contain the
    /// chosen id.
    /// </summary>
    bool IsShow(Background background, UserBackground userBackground)
    {
        if (DictionaryUtil.IsNullOrEmpty(selectedMap))
        {
            return true;
        }
        foreach (var selected in selectedMap)
        {
            if (ListUtil.IsNullOrEmpty(selected.Value))
            {
                continue;
            }
            var selectedValue = selected.Value[0];
            switch (selected.Key.Type)
            {
                // リリース済み/リリース未のフィルタの時
                case FilteringOption.FilteringType.Segmented:
                    switch (selectedValue)
                    {
                        // リリース済み
                        case 0:
                            if (userBackground == null) return false;
                            break;
                        // リリース未
                        case 1:
                            if (userBackground != null) return false;
                            break;
                    }
                    break;
                // 絞り込み文字ひとつ
                case FilteringOption.FilteringType.TextTagOne:
                    if (!background.TextTagIds.Contains(selectedValue)) return false;
                    break;
            }
        }
        return true;
    }

    /// <summary>
    /// Instantiates one row under the scroll view for the chunk and wires its taps. An unreleased
    /// background requests its unlock condition and opens the release dialog; a released one is
    /// selected with its default time type.
    /// </summary>
    BackgroundIconListScrollViewItem CreateIconScrollViewItem(Dictionary<Background, UserBackground> userBackgroundMap)
    {
        var item = ComponentUtil.GetComponent<BackgroundIconListScrollViewItem>(GameObjectUtil.CreateGameObject(iconListScrollViewItemPrefab.gameObject, scrollView.gameObject));
        item.Initialize(userBackgroundMap, assets, (_background) =>
            {
                var userBackground = FindUserBackgroundByBackgroundId(_background.Id);
                if (userBackground == null)
                {
                    // アンロックまたは解放条件の動作
                    UnlockConditionUtil.SendRequestAndShowDialog(_background.UnlockCondition, this.ParentController(), (_conditionText, _goAction, _goButtonLabel, _cautionLabel) =>
                        {
                            var dialogView = this.ParentController().PresentModalView<BackgroundReleaseDialogView>(BackgroundReleaseDialogView.Prefab, useCache: true, isStacking: true);
                            // A zero or negative ticket count is passed as 0, which makes the
                            // dialog show its disabled release sprite.
                            if (releaseItem.ItemsCount <= 0)
                            {
                                dialogView.Initialize(_background, 0, _conditionText, _goAction, _goButtonLabel, _cautionLabel, assets, OnClickRelease);
                            }
                            else
                            {
                                dialogView.Initialize(_background, releaseItem.ItemsCount, _conditionText, _goAction, _goButtonLabel, _cautionLabel, assets, OnClickRelease);
                            }
                        }
                    );
                }
                else
                {
                    OnClickReleased(_background, userBackground);
                }
            }
        );
        // Marks the current background and time type in the new row.
        item.SetNowSetting(Selected.Id, TimeTypeSelected);
        return item;
    }

    void OnClickReleased(Background background, UserBackground userBackground)
    {
        ChangeSelected(background, userBackground, background.DefaultTimeType);
    }

    /// <summary>
    /// Called from the release dialog. On success it stores the returned ticket item and user
    /// record, then has each row update the icon for this id with a handler that selects it as
    /// released.
    /// </summary>
    void OnClickRelease(Background background)
    {
        var request = new UserBackgroundReleaseRequest(background.Id);
        this.ParentController().CommunicateServer(request, (_response) =>
            {
                var response = _response as UserBackgroundReleaseResponse;
                releaseItem = response.UserItem;
                itemViewModel.BindEntityToView(releaseItem);

                var userBackground = response.UserBackground;
                UpdateUserBackgroundByBackgroundId(background.Id, userBackground);
                foreach (var item in scrollViewItems)
                {
                    item.Release(background.Id, _background =>
                        {
                            OnClickReleased(_background, userBackground);
                        }
                    );
                }
            }
        );
    }

    /// <summary>
    /// Switches background and time type, and does nothing when both already match. The previous
    /// texture asset is looked up before Selected changes, so it can be freed after onSelect
    /// confirms. If the new texture asset is missing from assets, the loading view is hidden and
    /// the selection stays as it was.
    /// </summary>
    void ChangeSelected(Background background, UserBackground userBackground, Background.TimeType backgroundTimeType)
    {
        if (background.Id == Selected.Id && backgroundTimeType == TimeTypeSelected)
        {
            return;
        }
        Loading.SharedInstance.Show();
        var selectedAsset = assets.Asset(Selected.TimeTypeTextureAssetCode(TimeTypeSelected));
        Asset asset = null;
        if (assets.TryGetValue(background.TimeTypeTextureAssetCode(backgroundTimeType), out asset))
        {
            onSelect(asset, () =>
                {
                    Selected = background;
                    TimeTypeSelected = backgroundTimeType;
                    scrollViewItems.ForEach(_item => _item.SetNowSetting(Selected.Id, TimeTypeSelected));
                    UpdateSelectTimeTypeView(background, userBackground);
                    // Freed only after onSelect signals completion, so the old texture asset is
                    // kept until the new one has been applied.
                    selectedAsset.ReleaseObjects();
                    Loading.SharedInstance.Hide();
                }
            );
        }
        else
        {
            Loading.SharedInstance.Hide();
        }
    }

    /// <summary>
    /// Searches linearly by Id because the map is keyed by Background objects; returns null when
    /// the background is unreleased or unknown.
    /// </summary>
    UserBackground FindUserBackgroundByBackgroundId(int id)
    {
        foreach (var item in userBackgroundMap)
        {
            if (item.Key.Id == id)
            {
                return item.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// Replaces the record of the first key with this id and stops; does nothing if no key matches.
    /// </summary>
    void UpdateUserBackgroundByBackgroundId(int id, UserBackground userBackground)
    {
        foreach (var background in userBackgroundMap.Keys)
        {
            if (background.Id == id)
            {
                userBackgroundMap[background] = userBackground;
                return;
            }
        }
    }

    /// <summary>
    /// Opens the filter modal with the current options and choices; applying replaces selectedMap,
    /// rebuilds the rows and closes the modal.
    /// </summary>
    public void OnClickFilter()
    {
        var view = this.ParentController().PresentModalView<FilteringView>(FilteringView.Prefab, true, true);
        view.Initialize(filteringOptions, selectedMap, assets, (_selectedMap) =>
            {
                selectedMap = _selectedMap;
                // スクロールビューの作り直し
                SetUpScrollView();
                // フィルタリングビューを閉じる
                view.Close();
            });
    }

    /// <summary>
    /// Puts the released-status option first, then the text-tag options built from the response, so
    /// response must already be set.
    /// </summary>
    List<FilteringOption> CreateFilteringOptions()
    {
        var result = new List<FilteringOption>();
        result.Add(FilteringUtil.FilteringReleasedStatus(1));
        result.AddRange(FilteringUtil.FilteringTextTagOneList(response.FilteringTextTagsMap, response.FilteringTextTagGroupMap));
        return result;
    }
}
