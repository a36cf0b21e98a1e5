/*
 * Shows a curved carousel of event and gacha story chapters fetched from the server, with a detail
 * panel (chapter view model, unit slots, background and logo textures) for the chapter the
 * carousel is focused on. onWillAppear requests the list, sorts it, picks the focused chapter and
 * preloads its two textures before completing the transition. onAppear builds the carousel and
 * starts a 0.1-second poller that moves focus once the carousel index holds still between ticks.
 * UpdateView then rebinds the panel and queues texture loads through an action chain. The filter
 * modal rewrites selectedMap and sortType and rebuilds the carousel through SetUpScrollView.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class StoryChapterEventListController : AppPrefabController {
    /// <summary>
    /// SwitchController puts a chapter id under this key in the back action, so returning here
    /// focuses the chapter that was left.
    /// </summary>
    public static class ParameterKey {
        public static readonly string FocusedChapterId = "FocusedChapterId";
    }

    [SerializeField]
    private ChapterViewModel currentChapterViewModel;

    [SerializeField]
    private UITexture chapterBackgroundTexture;

    [SerializeField]
    private UITexture chapterLogoTexture;

    [SerializeField]
    private List<UnitViewModel> currentChaptersUnitViewModels;

    [SerializeField]
    private UIButton eventAnnounceButton;

    [SerializeField]
    private CurvedScrollSelector listScrollView;

    [SerializeField]
    private StoryEventChapterCurvedScrollSelectorItem listScrollViewItemPrefab;

    private StoryChapterEventAndGachaListResponse response;

    /// <summary>
    /// Chapters that passed IsShow, in carousel order, so an index from
    /// listScrollView.CurrentFocusIndex maps straight into it; only replaced when at least one
    /// chapter passes.
    /// </summary>
    private List<Chapter> listedChapters;

    private Chapter focusedChapter;

    /// <summary>
    /// Assets now shown in the panel; UpdateView compares them by Code to skip reloading and calls
    /// ReleaseObjects on them when they are replaced.
    /// </summary>
    private Asset currentChapterBackgroundAsset;

    private Asset currentChapterLogoAsset;

    /// <summary>
    /// Chain loading textures for loadingChapter; its last step sets loadingChapter back to null.
    /// </summary>
    private ActionChainManager loadingTextureActionChain;

    private Chapter loadingChapter;

    /// <summary>
    /// Carousel index seen on the previous poll tick.
    /// </summary>
    private int lastFocusedIndex;

    private List<FilteringOption> filteringOptions;

    /// <summary>
    /// Filter selections returned by FilteringView; only the first value of each list is read, and
    /// it stays null until a filter is applied.
    /// </summary>
    private Dictionary<FilteringOption, List<int>> selectedMap;

    private Story.SortType sortType;

    private FilteringView filteringView;

    public static string PrefabDirPath {
        get { return "Prefabs/Story"; }
    }

    public static string PrefabName {
        get { return "StoryChapterEventListController"; }
    }

    protected override string BGMAssetCode {
        get { return PreloadAssetCodes.BGMMain; }
    }

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion) {
        var request = new StoryChapterEventAndGachaListRequest();
        CommunicateServerOnWillAppear(request, (ServerResponse _response) => {
            response = _response as StoryChapterEventAndGachaListResponse;

            filteringOptions = CreateFilteringOptions();
            sortType = Story.SortType.BeganAtDescAndOrderNumAsc;

            // Sorted before taking element 0, so the default focus is the first chapter in this
            // order.
            response.Chapters.Sort(Chapter.Comparison.CompareByBeganAtDescOrderNumAsc);

            if(ListUtil.IsNullOrEmpty(response.Chapters) == false) {
                focusedChapter = response.Chapters[0];
            }

            if(controllerParameter != null) {
                // The loop has no break, so with duplicate ids the last match wins; an id that
                // matches nothing leaves focus on the first chapter.
                int focusedChapterId = controllerParameter.GetValue<int>(ParameterKey.FocusedChapterId);
                foreach(Chapter c in response.Chapters) {
                    if(focusedChapterId == c.Id) {
                        focusedChapter = c;
                    }
                }
            }

            // Only reached when the chapter list is empty; onAppear then just runs
            // SetUpScrollView, which lists nothing and shows the not-found dialog.
            if(focusedChapter == null) {
                completion(ControllerTransitionStatus.Completed);
                return;
            }

            var focusedChapterBackgroundAsset = response.AssetDictionary.Asset(focusedChapter.BackgroundTextureAssetCode);
            var focusedChapterLogoAsset = response.AssetDictionary.Asset(focusedChapter.LogoTextureAssetCode);
            // Background then logo load one after the other, so completion waits for both; storing
            // them as current lets UpdateView skip queuing them again. If either asset is missing,
            // neither is preloaded.
            if(focusedChapterBackgroundAsset != null && focusedChapterLogoAsset != null) {
                focusedChapterBackgroundAsset.LazyLoad(() => {
                    focusedChapterLogoAsset.LazyLoad(() => {
                        currentChapterBackgroundAsset = focusedChapterBackgroundAsset;
                        currentChapterLogoAsset = focusedChapterLogoAsset;

                        completion(ControllerTransitionStatus.Completed);
                    });
                });
            } else {
                completion(ControllerTransitionStatus.Completed);
            }
        }, completion);
    }

    public override void onAppear() {
        SetUpScrollView();

        if(focusedChapter == null) {
            return;
        }

        UpdateView();

        UIUtil.TrySetTexture(chapterBackgroundTexture, response.AssetDictionary, focusedChapter.BackgroundTextureAssetCode);
        UIUtil.TrySetTexture(chapterLogoTexture, response.AssetDictionary, focusedChapter.LogoTextureAssetCode);

        // Focus changes only when the index matches the previous tick, i.e. the carousel has
        // rested on one item. Example: ticks reading 2, 3, 3 switch focus to listedChapters[3] on
        // the third tick. UpdateView runs on every such stable tick; its early return keeps a
        // running load alive.
        var carouselIndexObserber = NGUITools.AddMissingComponent<CallBackPerInterval>(gameObject);
        carouselIndexObserber.Interval = 0.1f;
        carouselIndexObserber.Callback = () => {
            if(lastFocusedIndex == listScrollView.CurrentFocusIndex) {
                int currentCarouselItemIndex = listScrollView.CurrentFocusIndex;
                if(ListUtil.IsIndexInside(listedChapters, currentCarouselItemIndex)) {
                    Chapter carouselChapter = listedChapters[currentCarouselItemIndex];
                    if(focusedChapter.Id != carouselChapter.Id) {
                        focusedChapter = carouselChapter;
                    }
                }

                UpdateView();
            }

            // Recorded after the check, so each tick compares against the tick before it.
            lastFocusedIndex = listScrollView.CurrentFocusIndex;
        };
        carouselIndexObserber.Doing = true;
    }

    /// <summary>
    /// Binds focusedChapter to the panel and unit slots, then starts loading its textures unless a
    /// load for the same chapter is already running.
    /// </summary>
    private void UpdateView() {
        currentChapterViewModel.BindEntityToView(focusedChapter);

        // A chapter whose EventAnnounceId is 0 gets a disabled announce button.
        eventAnnounceButton.isEnabled = (focusedChapter.EventAnnounceId != 0);

        int unitIndex = 0;
        // Each slot is hidden first, then bound to the unit at the same position in UnitIds if
        // there is one; unit ids beyond the number of slots are not shown.
        foreach(UnitViewModel unitViewModel in currentChaptersUnitViewModels) {
            UIUtil.TrySetActive(unitViewModel, false);

            if(ListUtil.IsIndexInside(focusedChapter.UnitIds, unitIndex)) {
                unitViewModel.BindEntityToView(response.AssetDictionary, response.UnitMap[focusedChapter.UnitIds[unitIndex]]);
                unitViewModel.LoadLazyTexture();

                UIUtil.TrySetActive(unitViewModel, true);
            }

            unitIndex++;
        }

        if(loadingTextureActionChain != null && loadingChapter == focusedChapter) {
            return;
        }

        // A chain for a previously focused chapter is stopped and destroyed, so its final step
        // cannot set that chapter's textures after focus has moved.
        if(loadingTextureActionChain != null) {
            loadingTextureActionChain.Disable();
            Destroy(loadingTextureActionChain);
        }

        loadingTextureActionChain = ActionChainManager.Create(gameObject);

        var focusedChapterBackgroundAsset = response.AssetDictionary.Asset(focusedChapter.BackgroundTextureAssetCode);
        var focusedChapterLogoAsset = response.AssetDictionary.Asset(focusedChapter.LogoTextureAssetCode);
        // A load step is queued only when the asset exists and its Code differs from the asset now
        // shown; the logo check below follows the same rule.
        if(focusedChapterBackgroundAsset != null && (currentChapterBackgroundAsset == null || currentChapterBackgroundAsset.Code != focusedChapterBackgroundAsset.Code)) {
            loadingTextureActionChain.Add((_completion) => {
                focusedChapterBackgroundAsset.LazyLoad(_completion);
            });
        }

        if(focusedChapterLogoAsset != null && (currentChapterLogoAsset == null || currentChapterLogoAsset.Code != focusedChapterLogoAsset.Code)) {
            loadingTextureActionChain.Add((_completion) => {
                focusedChapterLogoAsset.LazyLoad(_completion);
            });
        }

        // Runs after the queued loads. Each loaded asset is put on its texture, the previously
        // shown asset is released when its Code differs, and the loaded one becomes current; an
        // asset that is missing or not loaded leaves the current one in place.
        loadingTextureActionChain.Add(() => {
            if(focusedChapterBackgroundAsset != null && focusedChapterBackgroundAsset.IsLoaded) {
                UIUtil.TrySetTextureLazy(chapterBackgroundTexture, response.AssetDictionary, focusedChapterBackgroundAsset.Code);
                if(currentChapterBackgroundAsset != null && currentChapterBackgroundAsset.Code != focusedChapterBackgroundAsset.Code) {
                    currentChapterBackgroundAsset.ReleaseObjects();
                }

                currentChapterBackgroundAsset = focusedChapterBackgroundAsset;
            }

            if(focusedChapterLogoAsset != null && focusedChapterLogoAsset.IsLoaded) {
                UIUtil.TrySetTextureLazy(chapterLogoTexture, response.AssetDictionary, focusedChapterLogoAsset.Code);
                if(currentChapterLogoAsset != null && currentChapterLogoAsset.Code != focusedChapterLogoAsset.Code) {
                    currentChapterLogoAsset.ReleaseObjects();
                }

                currentChapterLogoAsset = focusedChapterLogoAsset;
            }

            loadingChapter = null;
        });

        loadingTextureActionChain.Execute();

        // Assigned after Execute, so the early return above matches only while this chapter's
        // chain is recorded as loading.
        loadingChapter = focusedChapter;
    }

    /// <summary>
    /// Re-sorts response.Chapters for sortType, keeps chapters that pass IsShow, creates one
    /// carousel item each and focuses the carousel on focusedChapter's position, or position 0 when
    /// it was filtered out.
    /// </summary>
    private void SetUpScrollView() {
        switch(sortType) {
        case Story.SortType.BeganAtDescAndOrderNumAsc:
            response.Chapters.Sort(Chapter.Comparison.CompareByBeganAtDescOrderNumAsc);
            break;

        case Story.SortType.TimeScaleOrderNumAscAndOrderNumAsc:
            response.Chapters.Sort(Chapter.Comparison.CompareByTimescaleOrderNumAscOrderNumAsc);
            break;
        }

        var _listedChapters = new List<Chapter>();
        var scrollViewItems = new List<CurvedScrollSelectorItem>();
        int _focusedIndex = 0;
        int index = 0;

        foreach(Chapter chapter in response.Chapters) {
            Chapter item = chapter;

            UserChapter userChapter = null;
            // A chapter with no UserChapter entry gets no new mark.
            if(response.UserChapterMap.ContainsKey(item)) {
                userChapter = response.UserChapterMap[item];
            }

            if(!IsShow(item)) {
                continue;
            }

            _listedChapters.Add(item);
            scrollViewItems.Add(CreateScrollViewItem(item, userChapter));

            // index counts only listed chapters, so _focusedIndex lines up with listedChapters.
            if(item.Id == focusedChapter.Id) {
                _focusedIndex = index;
            }

            index++;
        }

        // When nothing passes, the carousel and listedChapters keep their previous contents, the
        // filter view is not closed and a not-found dialog appears.
        if(scrollViewItems.Count > 0) {
            listedChapters = _listedChapters;
            listScrollView.Initialize(scrollViewItems, _focusedIndex, (_item, _state) => {
                _item.SetVisible(_state);
            });

            if(filteringView != null) {
                filteringView.Close();
            }
        } else {
            ShowDialogView(AppLocalization.Dictionary.NotFoundMessage, null, null, null, true, false, true);
        }
    }

    /// <summary>
    /// A chapter passes when it matches every non-empty selection; a null or empty map passes all.
    /// For EventOrGacha and Unit a value of 0 passes every chapter, while BeganAtYear compares the
    /// year with no such exception. Example: Unit 5 passes a chapter with UnitIds [3, 5] and
    /// rejects one with [3]. OrderBy has no case, so it never filters.
    /// </summary>
    private bool IsShow(Chapter chapter) {
        if(DictionaryUtil.IsNullOrEmpty(selectedMap)) {
            return true;
        }
        foreach(var selected in selectedMap) {
            if(ListUtil.IsNullOrEmpty(selected.Value)){
                continue;
            }
            int selectedValue = selected.Value[0];
            switch(selected.Key.Index) {
                case (int)FilteringIndex.EventOrGacha:
                    if(selectedValue != 0 && selectedValue != chapter.StoryTypeId) {
                        return false;
                    }
                    break;
                case (int)FilteringIndex.Unit:
                    if(selectedValue != 0 && (ListUtil.IsNullOrEmpty(chapter.UnitIds) || !chapter.UnitIds.Contains(selectedValue))) {
                        return false;
                    }
                    break;
                case (int)FilteringIndex.BeganAtYear:
                    if(chapter.Year != selectedValue) {
                        return false;
                    }
                    break;
            }
            // Checked by option type rather than index, so this covers every text tag option from
            // FilteringUtil: the chapter must carry the chosen tag id.
            switch(selected.Key.Type) {
                case FilteringOption.FilteringType.TextTagOne:
                    if(!chapter.TextTagIds.Contains(selectedValue)) {
                        return false;
                    }
                    break;
            }
        }
        return true;
    }

    /// <summary>
    /// Instantiates the item under the carousel with the chapter's banner, forwarding clicks to the
    /// carousel. The new mark shows only when a user record exists and is unread.
    /// </summary>
    private CurvedScrollSelectorItem CreateScrollViewItem(Chapter chapter, UserChapter userChapter) {
        GameObject gameObject = GameObjectUtil.CreateGameObject(listScrollViewItemPrefab.gameObject, listScrollView.gameObject);
        var item = gameObject.GetComponent<StoryEventChapterCurvedScrollSelectorItem>();
        item.Initialize(chapter.BannerTextureAssetCode, response.AssetDictionary, listScrollView.OnClickItem);
        if(userChapter != null && userChapter.Readed == false) {
            item.SetNewMark(true);
        } else {
            item.SetNewMark(false);
        }

        return item;
    }

    public void OnClickEventAnnounce() {
        // The entity last bound by UpdateView, i.e. the focused chapter.
        Chapter chapter = currentChapterViewModel.Entity;
        if(chapter == null) {
            return;
        }

        var param = new ControllerParameter();
        param.Add(EventAnnounceController.ParameterKey.EventAnnounceId, chapter.EventAnnounceId);
        SwitchController<EventAnnounceController>(chapter, param);
    }

    public void OnClickReadStory() {
        Chapter chapter = currentChapterViewModel.Entity;
        if(chapter == null) {
            return;
        }

        var param = new ControllerParameter();
        param.Add(StoryListController.ParameterKey.ChapterId, chapter.Id);
        SwitchController<StoryListController>(chapter, param);
    }

    /// <summary>
    /// The back action reopens this controller by its type name with the chapter id, so
    /// onWillAppear refocuses that chapter. Sort and filter choices are not passed along.
    /// </summary>
    private void SwitchController<T>(Chapter currentChapter, ControllerParameter param) where T : IController {
        param.BackKeyAction = () => {
            var backParam = new ControllerParameter();
            backParam.Add(ParameterKey.FocusedChapterId, currentChapter.Id);
            AppApplication.SwitchController(GetType().Name, backParam);
        };
        AppApplication.SwitchController<T>(param);
    }

    public void OnClickFilter() {
        // Allows only one filter modal at a time.
        if(filteringView != null) {
            return;
        }

        filteringView = this.ParentController().PresentModalView<FilteringView>(FilteringView.Prefab, true, true);
        // The callback stores the new selection, takes the first OrderBy value as the new sortType
        // (left unchanged without an OrderBy entry), then rebuilds the carousel.
        filteringView.Initialize(filteringOptions, selectedMap, response.AssetDictionary, (Dictionary<FilteringOption, List<int>> _selectedMap) => {
            selectedMap = _selectedMap;
            if(DictionaryUtil.IsNullOrEmpty(selectedMap) == false) {
                foreach(var selected in selectedMap) {
                    if(selected.Key.Index == (int)FilteringIndex.OrderBy) {
                        sortType = (Story.SortType)selected.Value[0];
                        break;
                    }
                }
            }

            SetUpScrollView();
        });
    }

    /// <summary>
    /// Builds the options in this order: sort order, kind, unit, text tag groups from the response,
    /// then year.
    /// </summary>
    private List<FilteringOption> CreateFilteringOptions() {
        var filteringOptions = new List<FilteringOption>();

        var orderBy = new FilteringOption();
        orderBy.Index = (int)FilteringIndex.OrderBy;
        orderBy.Type = FilteringOption.FilteringType.Segmented;
        orderBy.Name = AppLocalization.Dictionary.StoryOrderBy;
        orderBy.SegmentTextMap = new Dictionary<int, string>();
        orderBy.SegmentTextMap.Add((int)Story.SortType.BeganAtDescAndOrderNumAsc, AppLocalization.Dictionary.StoryOrderByReleased);
        orderBy.SegmentTextMap.Add((int)Story.SortType.TimeScaleOrderNumAscAndOrderNumAsc, AppLocalization.Dictionary.StoryOrderByTimeScale);
        filteringOptions.Add(orderBy);

        var eventOrGacha = new FilteringOption();
        eventOrGacha.Index = (int)FilteringIndex.EventOrGacha;
        eventOrGacha.Type = FilteringOption.FilteringType.Segmented;
        eventOrGacha.Name = AppLocalization.Dictionary.Kind;
        eventOrGacha.IsContainSelectAll = true;
        eventOrGacha.SegmentTextMap = new Dictionary<int, string>();
        eventOrGacha.SegmentTextMap.Add((int)Story.StoryType.Event, AppLocalization.Dictionary.StoryTypeEvent);
        eventOrGacha.SegmentTextMap.Add((int)Story.StoryType.Gacha, AppLocalization.Dictionary.StoryTypeGacha);
        filteringOptions.Add(eventOrGacha);

        var unit = new FilteringOption();
        unit.Index = (int)FilteringIndex.Unit;
        unit.Type = FilteringOption.FilteringType.UnitOne;
        unit.Name = AppLocalization.Dictionary.SelectUnit;
        unit.IsContainSelectAll = true;
        unit.UnitMap = response.UnitMap;
        filteringOptions.Add(unit);

        filteringOptions.AddRange(FilteringUtil.FilteringTextTagOneList(response.FilteringTextTagsMap, response.FilteringTextTagGroupMap));

        var beganAtYear = new FilteringOption();
        beganAtYear.Index = (int)FilteringIndex.BeganAtYear;
        beganAtYear.Type = FilteringOption.FilteringType.TextOne;
        beganAtYear.Name = AppLocalization.Dictionary.StoryFilterBeganAtYear;
        beganAtYear.IsContainSelectAll = true;
        beganAtYear.FilteringTextMap = new Dictionary<int, string>();
        // One year entry per distinct Chapter.Year over all chapters, filtered or not. Example:
        // chapters from years 2019, 2020 and 2019 give two entries.
        foreach(Chapter chapter in response.Chapters) {
            if(beganAtYear.FilteringTextMap.ContainsKey(chapter.Year) == false) {
                string year = String.Format(AppLocalization.Dictionary.TimeYearsFormat, chapter.Year);
                beganAtYear.FilteringTextMap.Add(chapter.Year, year);
            }
        }
        filteringOptions.Add(beganAtYear);

        return filteringOptions;
    }

    /// <summary>
    /// Values start at 1. IsShow and OnClickFilter match FilteringOption.Index against them.
    /// </summary>
    private enum FilteringIndex {
        OrderBy = 1,
        EventOrGacha,
        Unit,
        BeganAtYear
    }
}
