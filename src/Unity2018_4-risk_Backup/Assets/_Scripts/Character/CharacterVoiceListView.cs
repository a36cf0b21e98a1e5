/*
 * Lists a character's voices as scroll items that can be narrowed with a filter modal, and keeps
 * each item's now-playing mark in sync with the audio service every frame. Initialize stores the
 * maps and callbacks, builds the filter options and calls SetupScrollView, which creates one item
 * per voice that passes IsShow. Tapping an item for a voice the user lacks calls showCondition;
 * tapping an owned one calls onClickPlay. OnClickFilter stores the modal's selection and rebuilds
 * the list with it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GameKit;

/// <summary>
/// ボイス一覧表示View
/// </summary>
public class CharacterVoiceListView : MonoBehaviour
{
    [SerializeField]
    private ListScrollView scrollView;
    [SerializeField]
    private VoiceScrollViewItem voiceScrollViewItemPrefab;
    [SerializeField]
    private UIScrollBar scrollBar;

    /// <summary>
    /// Replaced on each SetupScrollView and read by Update. It is null before the first Initialize,
    /// so Update does nothing until then.
    /// </summary>
    private System.Collections.Generic.List<VoiceScrollViewItem> itemList;

    private Dictionary<Voice, UserVoice> userVoiceMap;
    private Dictionary<string, Asset> assets;
    private System.Action<Voice> showCondition;
    private System.Action<Voice> onClickPlay;
    private List<FilteringOption> filteringOptions;
    /// <summary>
    /// Null until a filter is applied, which makes IsShow accept every voice.
    /// </summary>
    private Dictionary<FilteringOption, List<int>> selectedMap;

    /// <summary>
    /// 初期化
    /// </summary>
    public void Initialize(
        Dictionary<Voice, UserVoice> userVoiceMap,
        Dictionary<int, FilteringTextTagGroup> filteringTextTagGroupMap,
        Dictionary<int, Dictionary<int, FilteringTextTag>> filteringTextTagsMap,
        Dictionary<string, Asset> assets,
        System.Action<Voice> showCondition,
        System.Action<Voice> onClickPlay)
    {
        this.userVoiceMap = userVoiceMap;
        this.assets = assets;
        this.showCondition = showCondition;
        this.onClickPlay = onClickPlay; 

        filteringOptions = CreateFilteringOptions(filteringTextTagGroupMap, filteringTextTagsMap);

        SetupScrollView();
    }

    private void SetupScrollView()
    {
        itemList = new System.Collections.Generic.List<VoiceScrollViewItem>();
        System.Collections.Generic.List<UIWidget> scrollViewItemList = new System.Collections.Generic.List<UIWidget>();

        // ボイスレコードの数だけ生成
        foreach (KeyValuePair<Voice, UserVoice> userVoicePair in userVoiceMap)
        {
            Voice voice = userVoicePair.Key;
            UserVoice userVoice = userVoicePair.Value;
            if (!IsShow(voice, userVoice))
            {
                continue;
            }

            GameObject go = GameKit.GameObjectUtil.CreateGameObject(voiceScrollViewItemPrefab.gameObject, scrollView.gameObject);
            VoiceScrollViewItem voiceScrollViewItem = go.GetComponent<VoiceScrollViewItem>();
            // A null UserVoice marks a voice the user has not acquired.
            if (userVoice == null)
            {
                // ボイス未取得
                voiceScrollViewItem.Initialize(voice, userVoice, () => {
                    showCondition(voice);
                });
            }
            else
            {
                // ボイス取得済
                voiceScrollViewItem.Initialize(voice, userVoice, () => {
                    onClickPlay(voice);
                });
            }
            itemList.Add(voiceScrollViewItem);
            scrollViewItemList.Add(voiceScrollViewItem.GetComponent<UIWidget>());
        }
        scrollView.Initialize(scrollViewItemList);
        // The scroll bar is hidden when the filter leaves no items.
        GameKit.UIUtil.TrySetActive(scrollBar, scrollViewItemList.Count > 0);
    }

    /// <summary>
    /// A voice must pass every filter that has a selection, and only the first selected id of each
    /// filter is checked. For example, status [1] plus tag [5] keeps only unacquired voices tagged
    /// 5.
    /// </summary>
    private bool IsShow(Voice voice, UserVoice userVoice)
    {
        if (DictionaryUtil.IsNullOrEmpty(selectedMap))
        {
            return true;
        }
        foreach (KeyValuePair<FilteringOption, List<int>> target in selectedMap)
        {
            if (ListUtil.IsNullOrEmpty(target.Value))
            {
                continue;
            }
            int filteringId = target.Value[0];

            switch (target.Key.Type)
            {
                case FilteringOption.FilteringType.Segmented:   // 取得済・未取得セグ
                    switch (filteringId)// ID = index
                    {
                        case 0:   // 取得済
                            if (userVoice == null)
                            {
                                return false;
                            }
                            break;
                        case 1: // 未取得
                            if (userVoice != null)
                            {
                                return false;
                            }
                            break;
                    }
                    break;
                case FilteringOption.FilteringType.TextTagOne:
                    if (!voice.TextTagIds.Contains(filteringId))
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

    private void Update()
    {
        if (itemList != null)
        {
            foreach (var item in itemList)
            {
                if (Service<AudioPlayService>.SharedInstance.IsPlaying(
                    AudioPlayService.AudioLayerType.Voice, item.Voice.AssetCode, false))
                {
                    // The playing mark is set only for owned voices. userVoiceMap must contain
                    // every listed voice as a key, or the indexer throws.
                    if (userVoiceMap[item.Voice] != null)
                    {
                        item.SetNowPlaying(true);
                    }
                }
                else
                {
                    item.SetNowPlaying(false);
                }
            }
        }
    }

    public void OnClickFilter()
    {
        FilteringView view = this.ParentController().PresentModalView<FilteringView>(FilteringView.Prefab);
        // The modal starts from the current selection. Its callback replaces selectedMap and
        // rebuilds the list before closing the modal.
        view.Initialize(filteringOptions, selectedMap, assets, (_selectedMap) =>
        {
            selectedMap = _selectedMap;
            SetupScrollView();
            view.Close();
        });
    }

    private List<FilteringOption> CreateFilteringOptions(Dictionary<int, FilteringTextTagGroup> filteringTextTagGroupMap, Dictionary<int, Dictionary<int, FilteringTextTag>> filteringTextTagsMap)
    {
        List<FilteringOption> filteringOptions = new List<FilteringOption>();
        // 取得済 or 未取得
        filteringOptions.Add(FilteringUtil.FilteringReleasedStatus(1));
        // The status option is added first, ahead of the text tag options.
        filteringOptions.AddRange(FilteringUtil.FilteringTextTagOneList(filteringTextTagsMap, filteringTextTagGroupMap));

        return filteringOptions;
    }
}
