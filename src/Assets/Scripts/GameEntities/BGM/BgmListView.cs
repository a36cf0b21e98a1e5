/*
 * Lists background-music entries as blocks of icons in a scroll view, lets the player filter them
 * and pick one, and reports the pick through a callback. WillShow fetches the list from the server
 * once and reuses it on later shows. The reply fills the ownership map, default entry, assets and
 * filter options, and SetUpScrollView then groups the visible entries into fixed-size blocks.
 * Tapping an icon either opens an unlock-condition dialog or asks the caller to confirm the
 * change, and Selected and the icons are updated only after that confirmation, so onSelect from
 * Initialize must be set before any icon is tapped.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

public class BgmListView : MonoBehaviour
{
    /// <summary>
    /// Currently chosen entry. It falls back to DefaultBgm after the server reply when none was
    /// passed to Initialize, and it changes later only once the onSelect caller runs its
    /// continuation.
    /// </summary>
    public Bgm Selected { get; private set; }

    public Bgm DefaultBgm { get; private set; }

    [SerializeField]
    VisibleChangeItemSizeListScrollView scrollView = null;

    [SerializeField]
    UIScrollBar scrollBar = null;

    [SerializeField]
    BgmIconListScrollViewItem iconListScrollViewItemPrefab = null;

    [SerializeField]
    BgmViewModel bgmViewModel = null;

    [SerializeField]
    UIWidget rootWidget;

    /// <summary>
    /// Called with the tapped entry and a continuation; the list commits the new selection only
    /// when the caller invokes that continuation.
    /// </summary>
    Action<Bgm, Action> onSelect;

    /// <summary>
    /// Every entry from the reply mapped to the player's record; a null value means the entry is
    /// not yet obtained.
    /// </summary>
    Dictionary<Bgm, UserBgm> userBgmMap;

    /// <summary>
    /// Blocks built by the latest SetUpScrollView, used by ChangeSelected to move the
    /// current-setting mark.
    /// </summary>
    List<BgmIconListScrollViewItem> scrollViewItems;

    Dictionary<string, Asset> assets;

    /// <summary>
    /// Kept after fetching because CreateFilteringOptions reads its unit and text-tag maps.
    /// </summary>
    BgmListResponse response;
    // 絞り込み条件
    List<FilteringOption> filteringOptions;
    // 絞り込んで選ばれた者たち
    Dictionary<FilteringOption, List<int>> selectedMap;

    /// <summary>
    /// Only stores the inputs; nothing is built until WillShow runs.
    /// </summary>
    public void Initialize(Bgm selected, Action<Bgm, Action> onSelect)
    {
        this.Selected = selected;
        this.onSelect = onSelect;
    }

    // 表示前の処理
    public void WillShow(Action<bool> completion)
    {
        bool result = false;

        // Steps run in the order added: either the reuse step or the fetch step, then the final
        // step that reports result.
        ActionChainManager actionChainManager = ActionChainManager.Create(gameObject);

        // サーバーからのデータが入っていたら再利用する
        if (scrollView.IsInitialized)
        {
            // Data was loaded on an earlier show, so only the icons' visibility is refreshed and
            // no request is sent.
            actionChainManager.Add(() =>
            {
                scrollView.ReloadVisibleState();

                result = true;
            });
        }
        else
        {
            // This step takes a completion, so the chain waits for the server reply, whether it
            // succeeds or fails, before reporting.
            actionChainManager.Add((Action _completion) =>
            {
                GetFromServer((bool _result) =>
                {
                    result = _result;

                    _completion();
                });
            });
        }

        actionChainManager.Add(() =>
        {
            completion(result);
        });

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

    // データをサーバーからもらう
    void GetFromServer(Action<bool> completion)
    {
        this.ParentController().CommunicateServer(new BgmListRequest(), Loading.LoadingViewType.Normal, (ServerResponse _response) =>
        {
            // Stored before CreateFilteringOptions is called, because that method reads response.
            this.response = _response as BgmListResponse;

            filteringOptions = CreateFilteringOptions();
            assets = _response.AssetDictionary;

            userBgmMap = response.UserBgmMap;
            DefaultBgm = response.DefaultBgm;

            // Must come before SetUpScrollView, which compares every entry against Selected.Id.
            if (Selected == null)
            {
                Selected = DefaultBgm;
            }

            SetUpScrollView();
            bgmViewModel.BindEntityToView(assets, Selected);
            bgmViewModel.LoadLazyAssets();

            completion(true);

        }, () =>
        {
            // Both failure callbacks report false, so the chain in WillShow still reaches its
            // final step.
            completion(false);

        }, (ServerResponse _response) =>
        {
            completion(false);
        });
    }

    /// <summary>
    /// Rebuilds the icon blocks from userBgmMap, keeping only entries that pass IsShow. Entries are
    /// gathered until the prefab's Capacity is reached and then handed to one new block. count
    /// starts at 1 and grows only for shown entries, so with Capacity 4 a block closes after the
    /// 4th, 8th, … shown entry, and a leftover of, say, 2 entries becomes a final shorter block.
    /// </summary>
    public void SetUpScrollView()
    {
        scrollViewItems = new List<BgmIconListScrollViewItem>();

        var widgets = new List<UIWidget>();
        bool isContain = false;
        UIWidget selectWidget = null;

        Dictionary<Bgm, bool> bgmReleasedMap = new Dictionary<Bgm, bool>();

        int count = 1;

        foreach (var pair in userBgmMap)
        {
            Bgm bgm = pair.Key;
            UserBgm userBgm = pair.Value;

            if (!IsShow(bgm, userBgm)) continue;

            // True when the player owns the entry, that is, when its record is non-null.
            bgmReleasedMap.Add(bgm, pair.Value != null);

            if (bgm.Id == this.Selected.Id)
            {
                isContain = true;
            }

            // 1ブロックぶん作っておく
            if (count % iconListScrollViewItemPrefab.Capacity == 0)
            {
                BgmIconListScrollViewItem iconListScrollViewItem = CreateIconScrollViewItem(bgmReleasedMap);
                scrollViewItems.Add(iconListScrollViewItem);

                UIWidget widget = iconListScrollViewItem.GetComponent<UIWidget>();
                widgets.Add(widget);

                // isContain stays true once set, so the null check keeps the first block that
                // holds the selected entry as the focus target.
                if (selectWidget == null && isContain)
                {
                    selectWidget = widget;
                }

                bgmReleasedMap.Clear();
            }

            count++;
        }

        // 入りきらなかったBgmについて
        if (!DictionaryUtil.IsNullOrEmpty(bgmReleasedMap))
        {
            // Leftover entries that did not fill a whole block become the last block.
            BgmIconListScrollViewItem iconListScrollViewItem = CreateIconScrollViewItem(bgmReleasedMap);
            scrollViewItems.Add(iconListScrollViewItem);

            UIWidget widget = iconListScrollViewItem.GetComponent<UIWidget>();
            widgets.Add(widget);

            if (selectWidget == null && isContain)
            {
                selectWidget = widget;
            }
        }

        // The callback shows or hides each block's icons as the scroll view reports its visibility
        // state.
        scrollView.Initialize(widgets, selectWidget, (UIWidget _widget, bool _state) =>
        {
            var scrollViewItem = _widget.GetComponent<BgmIconListScrollViewItem>();
            scrollViewItem.SetVisible(_state);
        });

        // widget 数が 0 の場合は表示しない
        UIUtil.TrySetActive(scrollBar, widgets.Count > 0);
    }

    // 絞り込んだ上で表示すべきかどうか
    bool IsShow(Bgm bgm, UserBgm userBgm)
    {
        // 絞り込み条件が無い場合は常に表示
        if (DictionaryUtil.IsNullOrEmpty(selectedMap)) return true;

        // Every filter that has a value must match, and the first mismatch hides the entry; only
        // the first selected id of each filter is checked. Example: filters kind 2 and tag 5 show
        // an entry only if its TypeId is 2 and its TextTagIds contain 5.
        foreach (var filterPair in selectedMap)
        {
            // 条件に必要なデータが無い場合は無視
            if (ListUtil.IsNullOrEmpty(filterPair.Value)) continue;

            int targetId = filterPair.Value[0];

            switch (filterPair.Key.Type)
            {
                case FilteringOption.FilteringType.Segmented:
                    // Index 2 matches the kind option built in CreateFilteringOptions; an index
                    // other than 1 or 2 never hides an entry.
                    switch (filterPair.Key.Index)
                    {
                        // 状態
                        case 1:
                            // targetId 0 hides entries with no player record, and targetId 1 hides
                            // entries that have one; any other id does not filter.
                            switch (targetId)
                            {
                                case 0:
                                    // 未取得なのに解放されている
                                    if (userBgm == null) return false;
                                    break;
                                case 1:
                                    // 取得済みなのに解放されていない
                                    if (userBgm != null) return false;
                                    break;
                            }
                            break;
                        // 種類
                        case 2:
                            // 条件の Id と等しくない場合は非表示
                            if (targetId != bgm.TypeId) return false;
                            break;
                    }
                    break;
                // キャラクター
                case FilteringOption.FilteringType.UnitOne:
                    // 条件の Id と等しくない場合は非表示
                    if (targetId != bgm.TypeModelId) return false;
                    break;
                // TextTag
                case FilteringOption.FilteringType.TextTagOne:
                    // 条件の Id と等しくない場合は非表示
                    if (!bgm.TextTagIds.Contains(targetId)) return false;
                    break;
            }
        }

        return true;
    }

    /// <summary>
    /// Instantiates one block under the scroll view, gives it its entries with their owned flags,
    /// and marks the current selection. In the tap handler, an entry that is neither the default
    /// nor owned opens the unlock-condition dialog, and any other entry goes to ChangeSelected.
    /// </summary>
    BgmIconListScrollViewItem CreateIconScrollViewItem(Dictionary<Bgm, bool> bgmReleasedMap)
    {
        GameObject go = GameObjectUtil.CreateGameObject(iconListScrollViewItemPrefab.gameObject, scrollView.gameObject);
        BgmIconListScrollViewItem iconListScrollViewItem = go.GetComponent<BgmIconListScrollViewItem>();
        iconListScrollViewItem.Initialize(bgmReleasedMap, assets, (Bgm _bgm) =>
        {
            // デフォルトのものではない 且つ 開放されていない場合は開放条件を表示する
            if (_bgm.Id != DefaultBgm.Id
                && userBgmMap[_bgm] == null)
            {
                // The dialog is built only once the unlock-condition request returns its texts and
                // optional go action.
                UnlockConditionUtil.SendRequestAndShowDialog(_bgm.UnlockCondition, this.ParentController(),
                    (string _conditionText, Action _goAction, string _goButtonLabel, string _cautionLabel) =>
                    {
                        var bgmUnlockConditionView = this.ParentController().PresentModalView<BgmUnlockConditionView>(
                            BgmUnlockConditionView.Prefab, true, true);

                        bgmUnlockConditionView.Initialize(_bgm, _conditionText, _goAction, _goButtonLabel, _cautionLabel, assets);
                    });
            }
            else
            {
                ChangeSelected(_bgm);
            }
        });
        iconListScrollViewItem.SetNowSetting(Selected.Id);

        return iconListScrollViewItem;
    }

    /// <summary>
    /// Tapping the entry already selected does nothing. Otherwise the new entry is applied only
    /// inside the continuation passed to onSelect, so if the caller never calls it the list keeps
    /// the old selection.
    /// </summary>
    void ChangeSelected(Bgm bgm)
    {
        if (bgm.Id == Selected.Id) return;

        onSelect(bgm, () =>
        {
            this.Selected = bgm;
            // Every block is updated, since the old and the new selection may sit in different
            // blocks.
            scrollViewItems.ForEach(_item => _item.SetNowSetting(this.Selected.Id));
            bgmViewModel.BindEntityToView(assets, Selected);
        });
    }

    // 絞り込みボタン
    public void OnClickFilter()
    {
        // Opens the filter dialog with the current options and choices. On confirm, the choices
        // replace selectedMap and the blocks are rebuilt before the dialog closes.
        var filteringView = this.ParentController().PresentModalView<FilteringView>(FilteringView.Prefab, true, true);
        filteringView.Initialize(filteringOptions, selectedMap, assets, (Dictionary<FilteringOption, List<int>> _selectedMap) =>
        {
            // 絞り込み条件保存
            this.selectedMap = _selectedMap;
            SetUpScrollView();
            filteringView.Close();
        });
    }

    /// <summary>
    /// Builds the options in display order: release state, kind, unit, event text tags, then
    /// general text tags.
    /// </summary>
    List<FilteringOption> CreateFilteringOptions()
    {
        var options = new List<FilteringOption>();

        // 解放状況
        options.Add(FilteringUtil.FilteringReleasedStatus(1));

        // 種類
        var kindOptions = new FilteringOption();
        // IsShow reads Index 2 as the kind filter and compares segments 1 to 3 against bgm.TypeId.
        kindOptions.Index = 2;
        kindOptions.Type = FilteringOption.FilteringType.Segmented;
        kindOptions.Name = AppLocalization.Dictionary.Kind;
        kindOptions.IsContainSelectAll = true;
        kindOptions.SegmentTextMap = new Dictionary<int, string>();
        kindOptions.SegmentTextMap.Add(1, AppLocalization.Dictionary.Event);
        kindOptions.SegmentTextMap.Add(2, AppLocalization.Dictionary.Unit);
        kindOptions.SegmentTextMap.Add(3, AppLocalization.Dictionary.OtherCharacters);
        options.Add(kindOptions);

        // Unit
        var unitOptions = new FilteringOption();
        unitOptions.Type = FilteringOption.FilteringType.UnitOne;
        unitOptions.Name = AppLocalization.Dictionary.SelectUnit;
        unitOptions.IsContainSelectAll = true;
        unitOptions.UnitMap = response.UnitMap;
        unitOptions.AppearanceConditionMap = new Dictionary<int, int>();
        // Key 2 and value 2 match the kind option's Index and its Unit segment.
        unitOptions.AppearanceConditionMap.Add(2, 2);
        options.Add(unitOptions);

        // TextTag 複数
        var eventFilteringlist = FilteringUtil.FilteringTextTagOneList(response.FilteringTextTagsMapForEventBgms, response.FilteringTextTagGroupMapForEventBgms);

        foreach (var option in eventFilteringlist)
        {
            option.AppearanceConditionMap = new Dictionary<int, int>();
            // Key 2 and value 1 match the kind option's Index and its Event segment.
            option.AppearanceConditionMap.Add(2, 1);
        }

        options.AddRange(eventFilteringlist);

        // TextTag 単数
        options.AddRange(FilteringUtil.FilteringTextTagOneList(response.FilteringTextTagsMap, response.FilteringTextTagGroupMap));

        return options;
    }
}
