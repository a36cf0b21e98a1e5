/*
 * Shows a grid of mini costumes with a preview of the selected one and a filter modal. Initialize
 * stores the data, builds the filter options and calls SetupScrollView, which creates an item for
 * each costume that passes IsShow and marks the selected one. Only costumes whose asset code is in
 * releasedSdAssetCodes can be selected, and taps on others are ignored. The preview stays hidden
 * until OnSelect binds a costume. OnClickFilter replaces the filter selection and rebuilds the
 * grid, and UpdateNowSetting re-marks the selected item after each rebuild or selection.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ミニ衣装一覧
/// </summary>
public class MiniCostumeListView : MonoBehaviour
{
    [SerializeField]
    private MiniCostumeViewModel viewModel;
    [SerializeField]
    private ListGridScrollView scrollView;
    [SerializeField]
    private MiniCostumeScrollViewItem scrollViewItemPrefab;

    private List<MiniCostume> miniCostumes;
    private MiniCostume selectedMiniCostume;
    /// <summary>
    /// IsShow and OnSelect both test membership in this list.
    /// </summary>
    private List<string> releasedSdAssetCodes;
    private List<FilteringOption> filteringOptions;
    private Dictionary<string, Asset> assetDictionary;
    private System.Action<MiniCostume> onSelectMiniCostume;
    private List<MiniCostumeScrollViewItem> scrollViewItems;
    /// <summary>
    /// Null until a filter is applied, which makes IsShow accept every costume.
    /// </summary>
    private Dictionary<FilteringOption, List<int>> selectedMap;

    /// <summary>
    /// 初期化
    /// </summary>
    public void Initialize(
        List<MiniCostume> miniCostumes,
        MiniCostume selectedMiniCostume,
        List<string> releasedSdAssetCodes,
        Dictionary<int, Dictionary<int, FilteringTextTag>> filteringTextTagsMap,
        Dictionary<int, FilteringTextTagGroup> filteringTextTagGroupMap,
        Dictionary<string, Asset> assetDictionary,
        System.Action<MiniCostume> onSelectMiniCostume)
    {
        this.miniCostumes = miniCostumes;
        this.selectedMiniCostume = selectedMiniCostume;
        this.releasedSdAssetCodes = releasedSdAssetCodes;
        filteringOptions = CreateFilteringOptions(filteringTextTagsMap, filteringTextTagGroupMap);
        this.assetDictionary = assetDictionary;
        this.onSelectMiniCostume = onSelectMiniCostume;

        SetupScrollView();

        // The preview is hidden first; OnSelect shows it again only if the initially selected
        // costume is released.
        GameKit.UIUtil.TrySetActive(viewModel, false);
        // ミニキャラが選択されている場合は、ミニキャラを設定する
        if (selectedMiniCostume != null)
        {
            OnSelect(selectedMiniCostume);
        }
    }

    /// <summary>
    /// スクロール群の初期化
    /// </summary>
    private void SetupScrollView()
    {
        scrollViewItems = new List<MiniCostumeScrollViewItem>();

        List<UIWidget> scrollItemList = new List<UIWidget>();
        UIWidget selectedScrollItem = null;
        // ミニキャラ表示
        foreach (MiniCostume miniCostume in miniCostumes)
        {
            if (!IsShow(miniCostume))
            {
                continue;
            }
            GameObject go = GameKit.GameObjectUtil.CreateGameObject(scrollViewItemPrefab.gameObject, scrollView.gameObject);
            MiniCostumeScrollViewItem item = go.GetComponent<MiniCostumeScrollViewItem>();
            // isLocked is true when the asset code is in releasedSdAssetCodes.
            bool isLocked = releasedSdAssetCodes.Contains(miniCostume.AssetCode);
            item.Initialize(miniCostume, isLocked, assetDictionary, OnSelect);
            scrollViewItems.Add(item);
            UIWidget scrollItem = go.GetComponent<UIWidget>();
            scrollItemList.Add(scrollItem);

            // The first item with the selected Id is remembered and passed to the grid with the
            // item list. It stays null when nothing is selected or the selected costume is
            // filtered out.
            if (selectedScrollItem == null && selectedMiniCostume != null && selectedMiniCostume.Id == miniCostume.Id)
            {
                selectedScrollItem = scrollItem;
            }
        }
        scrollView.Initialize(scrollItemList, selectedScrollItem);

        // Re-marks the selected item because the items were just recreated.
        UpdateNowSetting();
    }

    private bool IsShow(MiniCostume miniCostume)
    {
        if (DictionaryUtil.IsNullOrEmpty(selectedMap))
        {
            return true;
        }

        // Same membership test as in SetupScrollView. Status id 0 keeps only costumes in the
        // released list, and id 1 keeps only costumes outside it.
        bool isLocked = releasedSdAssetCodes.Contains(miniCostume.AssetCode);
        foreach (KeyValuePair<FilteringOption, List<int>> target in selectedMap)
        {
            if (ListUtil.IsNullOrEmpty(target.Value))
            {
                continue;
            }
            // Only the first selected id of each filter counts, and a costume must pass every
            // filter that has a selection. For example, status [0] plus tag [3] keeps released
            // costumes tagged 3.
            int filteringId = target.Value[0];

            switch (target.Key.Type)
            {
                case FilteringOption.FilteringType.Segmented:   // 取得済・未取得セグ
                    switch (filteringId)// ID = index
                    {
                        case 0:     // 取得済
                            if (!isLocked)
                            {
                                return false;
                            }
                            break;
                        case 1:   // 未取得
                            if (isLocked)
                            {
                                return false;
                            }
                            break;
                    }
                    break;
                case FilteringOption.FilteringType.TextTagOne:
                    if (!miniCostume.TextTagIds.Contains(filteringId))
                    {
                        return false;
                    }
                    break;
                default:
                    break;
            }
        }

        return true;
    }

    /// <summary>
    /// ミニキャラ選択
    /// </summary>
    /// <param name="miniCostume">ミニキャラマスター</param>
    private void OnSelect(MiniCostume miniCostume)
    {
        // Taps on costumes outside the released list leave the selection, preview and callback
        // untouched.
        if (!releasedSdAssetCodes.Contains(miniCostume.AssetCode))
        {
            return;
        }

        selectedMiniCostume = miniCostume;
        GameKit.UIUtil.TrySetActive(viewModel, true);
        viewModel.BindEntityToView(assetDictionary, miniCostume);
        // Lazy assets are loaded right after binding so the preview shows the new costume.
        viewModel.LoadLazyAssets();
        UpdateNowSetting();

        // Runs after the local state is updated, so the grid already marks the new selection when
        // the callback fires.
        if (onSelectMiniCostume != null) onSelectMiniCostume(miniCostume);
    }

    /// <summary>
    /// 現在の設定状態更新
    /// </summary>
    private void UpdateNowSetting()
    {
        foreach (MiniCostumeScrollViewItem item in scrollViewItems)
        {
            // Compared by Id, so items recreated after filtering still match the selection.
            item.SetNowSetting(selectedMiniCostume != null && (item.Entity.Id == selectedMiniCostume.Id));
        }
    }

    public void OnClickFilter()
    {
        FilteringView view = this.ParentController().PresentModalView<FilteringView>(FilteringView.Prefab);
        // The modal starts from the current selection. Its callback stores the new one and
        // rebuilds the grid before closing.
        view.Initialize(filteringOptions, selectedMap, assetDictionary, (_selectedMap) =>
        {
            selectedMap = _selectedMap;
            SetupScrollView();
            view.Close();
        });
    }

    private List<FilteringOption> CreateFilteringOptions(
        Dictionary<int, Dictionary<int, FilteringTextTag>> filteringTextTagMap,
        Dictionary<int, FilteringTextTagGroup> filteringTextTagGroupMap)
    {
        List<FilteringOption> filteringOptions = new List<FilteringOption>();
        // 取得済 or 未取得
        filteringOptions.Add(FilteringUtil.FilteringReleasedStatus(1));
        filteringOptions.AddRange(FilteringUtil.FilteringTextTagOneList(filteringTextTagMap, filteringTextTagGroupMap));

        return filteringOptions;
    }
}
