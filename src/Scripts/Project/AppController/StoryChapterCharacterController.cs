/*
 * Lists story chapters fetched with the character search type as buttons in a grid scroll view,
 * optionally focusing a chapter passed in as a parameter. The server response is stored in
 * onWillAppear before the transition completes, so onAppear can build the list from it. Pressing a
 * button switches to the story list for that chapter, with a back action that reopens this
 * controller focused on the same chapter.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class StoryChapterCharacterController : AppPrefabController
{
    static public class ParameterKey
    {
        public static readonly string FocusedChapterId = "FocusedChapterId";
    }

    public static string PrefabDirPath
    {
        get { return "Prefabs/Story"; }
    }

    public static string PrefabName
    {
        get { return "StoryChapterCharacterController"; }
    }

    protected override string BGMAssetCode
    {
        get
        {
            return PreloadAssetCodes.BGMMain;
        }
    }

    [SerializeField]
    private ListGridScrollView scrollView;

    [SerializeField]
    private ChapterButton scrollViewItemPrefab;

    private StoryChapterListResponse chapterListResponse;

    private Dictionary<string, Asset> assets;

    private int? focusedChapterId;

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        if (controllerParameter != null)
        {
            // Set only when a parameter object is passed; otherwise the list opens with no initial
            // focus.
            focusedChapterId = controllerParameter.GetValue<int>(ParameterKey.FocusedChapterId);
        }

        var request = new StoryChapterListRequest();
        request.SearchType = Story.SearchType.Character;
        CommunicateServerOnWillAppear(request, _response =>
        {
            this.chapterListResponse = (StoryChapterListResponse)_response;
            // Kept so that each button can be initialized with the assets it needs.
            this.assets = _response.AssetDictionary;
            completion.Invoke(ControllerTransitionStatus.Completed);
        }, completion);
    }

    public override void onAppear()
    {
        SetUpScrollView();
    }

    public void SetUpScrollView()
    {
        var widgets = new List<UIWidget>();
        UIWidget initialFocusWidget = null;
        // Adds one button per map entry, in the enumeration order of UserChapterMap.
        foreach (var entry in chapterListResponse.UserChapterMap)
        {
            var chapter = entry.Key;
            var userChapter = entry.Value;
            var scrollViewItem = CreateScrollViewItem(chapter, userChapter);
            widgets.Add(scrollViewItem);
            // If no chapter matches the id, initialFocusWidget stays null and the scroll view is
            // initialized with null focus.
            if (focusedChapterId.HasValue && chapter.Id == focusedChapterId.Value)
            {
                initialFocusWidget = scrollViewItem;
            }
            
        }
        scrollView.Initialize(widgets, initialFocusWidget);
    }

    private UIWidget CreateScrollViewItem(Chapter chapter, UserChapter userChapter)
    {
        var item = GameObjectUtil.CreateGameObject(scrollViewItemPrefab.gameObject, scrollView.gameObject);
        var chapterButton = item.GetComponent<ChapterButton>();
        chapterButton.Initialize(chapter, userChapter, this.assets, (_chapter) =>
        {
            // The parameter comes from CreateControllerParameterAddedReturnAction, and its
            // BackKeyAction is then replaced here.
            var storyListControllerParameter = CreateControllerParameterAddedReturnAction();
            storyListControllerParameter.Add(StoryListController.ParameterKey.ChapterId, _chapter.Id);
            // Going back rebuilds this controller with FocusedChapterId set to the pressed
            // chapter, so the list reopens focused on that chapter.
            storyListControllerParameter.BackKeyAction = () =>
            {
                AppApplication.SwitchController<StoryChapterCharacterController>(
                    new ControllerParameter()
                    {
                        { StoryChapterCharacterController.ParameterKey.FocusedChapterId, _chapter.Id }
                    }
                );
            };
            AppApplication.SwitchController<StoryListController>(storyListControllerParameter);
        });
        return chapterButton.GetComponent<UIWidget>();
    }
}
