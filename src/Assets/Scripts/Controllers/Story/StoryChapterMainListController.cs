/*
 * Lists main-story chapters grouped by category in a scroll view. onWillAppear reads an optional
 * focused chapter id and requests the main chapter list. onAppear builds one item per category
 * holding at least one chapter with a user record, focusing the category that contains the focused
 * chapter. Until the main-story tutorial checkpoint is passed, it also guides a tap on the first
 * chapter. Tapping a chapter opens its story list, with a back action that returns here focused on
 * that chapter.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class StoryChapterMainListController : AppPrefabController {
    public static class ParameterKey {
        public static readonly string FocusedChapterId = "FocusedChapterId";
    }

    private StoryChapterListResponse chapterListResponse;

    private Dictionary<string, Asset> assets;

    [SerializeField]
    private ListScrollView scrollView;
    /// <summary>
    /// Stays 0 when no parameter is passed.
    /// </summary>
    private int focusedChapterId;

    /// <summary>
    /// First chapter button of the first category item created; the tutorial guide points at it.
    /// </summary>
    private ChapterButton firstChapterButton;

    public static string PrefabDirPath {
        get { return "Prefabs/Story"; }
    }

    public static string PrefabName {
        get { return "StoryChapterMainListController"; }
    }

    protected override string BGMAssetCode {
        get { return PreloadAssetCodes.BGMMain; }
    }

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion) {
        if(controllerParameter != null) {
            focusedChapterId = controllerParameter.GetValue<int>(ParameterKey.FocusedChapterId);
        }

        var request = new StoryChapterListRequest();
        request.SearchType = Story.SearchType.Main;
        CommunicateServerOnWillAppear(request, (ServerResponse _response) => {
            chapterListResponse = (StoryChapterListResponse)_response;
            assets = _response.AssetDictionary;

            completion(ControllerTransitionStatus.Completed);
        }, completion);
    }

    public override void onAppear() {
        SetupScrollView();

        // Before the checkpoint is passed, transition history is cleared and the guide's tap runs
        // that button's click. With no category items there is no button and no guide.
        if(TutorialConductor.IsPassedCheckPoint(TutorialConductor.CheckPointType.MainStory) == false) {
            ClearTransitionHistory();
            if(firstChapterButton != null) {
                TutorialConductor.ViewTapGuide(firstChapterButton, (_view) => {
                    firstChapterButton.OnClickChapter();
                });
            }
        }
    }

    private void SetupScrollView() {
        var widgets = new List<UIWidget>();
        UIWidget focusedItemWidget = null;
        
        // For each category, collects the chapters in it that have a non-null user record. This
        // scans the whole UserChapterMap once per category, and categories left empty get no item.
        foreach(ChapterCategory category in chapterListResponse.ChapterCategories) {
            bool isFocusedCategory = false;

            var userChapterMap = new Dictionary<Chapter, UserChapter>();
            foreach(KeyValuePair<Chapter, UserChapter> kvp in chapterListResponse.UserChapterMap) {
                Chapter chapter = kvp.Key;
                UserChapter userChapter = kvp.Value;
                if(chapter.CategoryId == category.Id && userChapter != null) {
                    userChapterMap.Add(chapter, userChapter);
                    if(chapter.Id == focusedChapterId) {
                        isFocusedCategory = true;
                    }
                }
            }
            if(DictionaryUtil.IsNullOrEmpty(userChapterMap)) {
                continue;
            }

            var widget = CreateScrollViewItem(category, userChapterMap);
            widgets.Add(widget);
            if(isFocusedCategory) {
                focusedItemWidget = widget;
            }
        }

        // focusedItemWidget stays null when the focused chapter is not listed; with no items, the
        // scroll view is not initialized.
        if(widgets.Count > 0) {
            scrollView.Initialize(widgets, focusedItemWidget);
        }
    }

    private UIWidget CreateScrollViewItem(ChapterCategory category, Dictionary<Chapter, UserChapter> userChapterMap) {
        GameObject gameObject = GameObjectUtil.CreateGameObject(ChapterCategoryScrollViewItem.Prefab, scrollView.gameObject);
        var item = gameObject.GetComponent<ChapterCategoryScrollViewItem>();
        item.Initialize(category, userChapterMap, assets, OnClickChapter);

        // Only the first item created keeps its button, following ChapterCategories order.
        if(firstChapterButton == null) {
            firstChapterButton = item.FirstChapter;
        }

        return item.GetComponent<UIWidget>();
    }

    private void OnClickChapter(Chapter tappedChapter) {
        ControllerParameter param = new ControllerParameter();
        param.Add(StoryListController.ParameterKey.ChapterId, tappedChapter.Id);
        // The back action returns to this controller by type name with the tapped chapter's id, so
        // the scroll view refocuses its category.
        param.BackKeyAction = () => {
            var backParam = new ControllerParameter();
            backParam.Add(ParameterKey.FocusedChapterId, tappedChapter.Id);
            AppApplication.SwitchController(GetType().Name, backParam);
        };
        AppApplication.SwitchController<StoryListController>(param);
    }
}
