/*
 * Shows the stories of one chapter. onWillAppear reads the chapter id and two optional story ids
 * from the controller parameters. It then fetches the chapter detail from the server and caches
 * every part of the response in fields before it completes the transition. onAppear builds the
 * list view, sets the header title from the story type and calls UpdateView to push the cached
 * data into the view. Releasing a story and the view's own reload callback both go through Reload,
 * which fetches the same chapter again and reruns UpdateView. While the main-story tutorial
 * checkpoint is not passed, onAppear also guides the player to read the first story and then
 * chains the tutorial finish steps.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class StoryListController : AppPrefabController
{
    /// <summary>
    /// Keys read by onWillAppear; callers such as StoryTopController fill them when they switch to
    /// this controller.
    /// </summary>
    public class ParameterKey
    {
        public static readonly string ChapterId = "chapter_id";
        public static readonly string FocusedStoryId = "story_id";
        /// <summary>
        /// Story whose detail dialog UpdateView opens once, right after the list is built.
        /// </summary>
        public static readonly string DetailDialogOpeningStoryId = "detial_dialog_opening_story_id";
    }

    [SerializeField]
    StoryChapterListNavigationMenu navigation;
    [SerializeField]
    Header header;
    [SerializeField]
    UILabel storyReleaseTicketCount;

    /// <summary>
    /// Created in onAppear; UpdateView and every callback below use it, so UpdateView must not run
    /// before onAppear.
    /// </summary>
    StoryListView listView;
    /// <summary>
    /// This field and the six below it hold the last server response; onWillAppear and Reload
    /// overwrite all of them together, so the view never gets a mix of old and new data.
    /// </summary>
    Chapter chapter;
    List<Story> stories;
    List<UserReleasedStory> releasedStories;
    List<int> storyIds;
    List<int> unreadStoryIds;
    Story nextUnlockStory;

    /// <summary>
    /// The list view can also change this through OnChangeReleaseTicketsCount, which keeps the
    /// label current without a reload.
    /// </summary>
    int releaseTicketsCount;
    /// <summary>
    /// Passed to listView.Initialize as the story the list should focus on.
    /// </summary>
    int focusedStoryId;
    /// <summary>
    /// UpdateView sets this to 0 after the dialog opens, so later reloads do not open it again.
    /// </summary>
    int detailDialogOpeningStoryId;

    public static string PrefabDirPath { get { return "Prefabs/Story"; } }
    public static string PrefabName { get { return "StoryListController"; } }

    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

    public override void onWillAppear(ControllerParameter controllerParameter, System.Action<IControllerTransitionStatus> completion)
    {
        int chapterId = controllerParameter.GetValue<int>(ParameterKey.ChapterId);
        focusedStoryId = controllerParameter.GetValue<int>(ParameterKey.FocusedStoryId);
        detailDialogOpeningStoryId = controllerParameter.GetValue<int>(ParameterKey.DetailDialogOpeningStoryId);

        var request = new StoryChapterDetailRequest(chapterId);
        // The response is only cached here and nothing is drawn yet; the view is built in
        // onAppear. completion is invoked on success and is also handed to
        // CommunicateServerOnWillAppear.
        CommunicateServerOnWillAppear(request, (ServerResponse _response) => {
            var response = _response as StoryChapterDetailResponse;
            chapter = response.Chapter;
            stories = response.Stories;
            releasedStories = response.UserReleasedStories;
            storyIds = response.StoryIds;
            unreadStoryIds = response.UnreadStoryIds;
            releaseTicketsCount = response.StoryReleaseTicketsCount;
            nextUnlockStory = response.NextUnlockStory;
            completion.Invoke(ControllerTransitionStatus.Completed);
        }, completion);
    }

    public override void onAppear()
    {
        // Login chapters hide the chapter navigation menu.
        if (chapter.StoryType == Story.StoryType.Login) 
        {
            UIUtil.TrySetActive(navigation, false);
        }

        listView = AddView<StoryListView>(StoryListView.Prefab, LayerDefine.LayerDepth.UILayerL1);
        listView.OnReleaseStory = OnReleaseStory;
        listView.OnChangeReleaseTicketsCount = (int _releaseTicketsCount) => {
            releaseTicketsCount = _releaseTicketsCount;
            UIUtil.TrySetText(storyReleaseTicketCount, releaseTicketsCount);
        };

        // The view only needs the list redrawn, so no follow-up action is passed.
        listView.OnReload = () => {
            Reload(null);
        };

        header.SetParentTitle(AppLocalization.Dictionary.Story);

        // Only the title depends on the type; any type not listed here, Login for example, gets
        // the StoryOtherChaper title.
        switch (chapter.StoryType) 
        {
            case Story.StoryType.Main:
                header.SetTitle(AppLocalization.Dictionary.StoryMainChapter);
                break;
            case Story.StoryType.Event:
                header.SetTitle(AppLocalization.Dictionary.StoryEventChapter);
                break;
            case Story.StoryType.Character:
                header.SetTitle(AppLocalization.Dictionary.StoryCharacterChaper);
                break;
            case Story.StoryType.Gacha:
                header.SetTitle(AppLocalization.Dictionary.StoryGachaChapter);
                break;
            default:
                header.SetTitle(AppLocalization.Dictionary.StoryOtherChaper);
                break;
        }

        // While the tutorial is unfinished, the transition history is cleared, so there is no
        // earlier screen in the history to go back to.
        if (!TutorialConductor.IsTutorialFinished())
        {
            ClearTransitionHistory();
        }

        // This must run before the tutorial block, because that block reads listView.Widgets[0]
        // and needs the rows to exist.
        UpdateView();

        //チュートリアル
        if (!TutorialConductor.IsPassedCheckPoint(TutorialConductor.CheckPointType.MainStory))
        {
            // The first row is the tap target, so the chapter must have at least one story.
            var buttonItem = listView.Widgets[0].GetComponent<StoryScrollViewItem>();
            TutorialConductor.ViewTapGuide<StoryScrollViewItem>(buttonItem, (TutorialTapGuideView _view) => {
                _view.Close();
                // After the story is read, an ActionChainManager runs three steps in order, each
                // one starting only when the previous step calls its completion: the finish
                // tutorial, marking every checkpoint passed, and switching to MyPage.
                listView.ReadStory(buttonItem.Story, true, () => {
                    //メインストーリー一話目読了
                    var actionChainManager = ActionChainManager.Create(gameObject);
                    //チュートリアル再生
                    actionChainManager.Add((System.Action _completion) => {
                        TutorialConductor.PlayTutorial(TutorialConductor.TutorialType.MainStoryFinish, _completion);
                    });

                    //チェックポイント更新
                    actionChainManager.Add((System.Action _completion) => {
                        TutorialConductor.PassCheckPointAll(_completion);
                    });

                    //MyPageへ遷移
                    actionChainManager.Add((System.Action _completion) => {
                        // The last step completes only when the switch to MyPageController reports
                        // back.
                        AppApplication.SwitchController<MyPageController>(null, (IController _) => {
                            _completion.Invoke();
                        }, true, Loading.LoadingViewType.Normal);
                    });

                    actionChainManager.Execute();

                });
            });
        }
    }

    void UpdateView()
    {
        UIUtil.TrySetText(storyReleaseTicketCount, releaseTicketsCount);

        // Main chapters use Nothing for unreleased stories, and event, character and gacha
        // chapters use Locked. Any other type keeps the Nothing default. isDrawUnReleaseLine stays
        // false for every type.
        var unReleaseViewType = StoryListView.UnReleaseViewType.Nothing;
        var isDrawUnReleaseLine = false;
        switch (chapter.StoryType) 
        {
            case Story.StoryType.Main: 
                unReleaseViewType = StoryListView.UnReleaseViewType.Nothing;
                break;
            case Story.StoryType.Event:
                unReleaseViewType = StoryListView.UnReleaseViewType.Locked;
                break;
            case Story.StoryType.Character:
                unReleaseViewType = StoryListView.UnReleaseViewType.Locked;
                break;
            case Story.StoryType.Gacha:
                unReleaseViewType = StoryListView.UnReleaseViewType.Locked;
                break;
            default: 
                break;
        }

        // Hands the whole cached state to the view; the last argument makes the list focus on
        // focusedStoryId.
        listView.Initialize(
            unReleaseViewType,
            isDrawUnReleaseLine,
            chapter.Name,
            storyIds,
            unreadStoryIds,
            stories.Count,
            stories,
            releasedStories,
            nextUnlockStory,
            releaseTicketsCount,
            true,
            true,
            focusedStoryId);

        // Opens the detail dialog if the requested story is in this chapter. For example, arriving
        // from the latest-read button with story 42 opens its detail once, and later reloads
        // compare against 0 instead. If no story matches, no dialog opens and the id stays as it
        // was.
        foreach (var _story in stories)
        {
            if (_story.Id == detailDialogOpeningStoryId)
            {
                listView.OnClickDetail(_story);
                detailDialogOpeningStoryId = 0;
                break;
            }
        }
    }

    ///<summary>
    ///ストーリー解放ボタンが押された
    ///</summary>
    private void OnReleaseStory(Story story)
    {
        // On success the list is reloaded first. Only after the new data is shown does the unlock
        // modal open on the parent controller, with the refreshed chapter and the story that was
        // passed in.
        var request = new StoryReleaseRequest(story.Id);
        CommunicateServer(request, (ServerResponse _response) => {
            Reload(() => {
                var unlockStoryView = this.ParentController().PresentModalView<UnlockStoryView>(UnlockStoryView.Prefab, LayerDefine.LayerDepth.ModalLayerL1);
                unlockStoryView.SetMainStory(chapter, story,true);
                unlockStoryView.PlayAnimation();
            });
        });
    }

    ///<summary>
    ///ストーリー一覧をロードしなおします
    /// </summary>
    private void Reload(System.Action completion)
    {
        // Fetches the chapter again by the cached chapter.Id. completion may be null; when it is
        // given, it runs after UpdateView.
        var request = new StoryChapterDetailRequest(chapter.Id);
        CommunicateServer(request, (ServerResponse _response) => {
            var response = _response as StoryChapterDetailResponse;
            chapter = response.Chapter;
            stories = response.Stories;
            releasedStories = response.UserReleasedStories;
            storyIds = response.StoryIds;
            unreadStoryIds = response.UnreadStoryIds;
            releaseTicketsCount = response.StoryReleaseTicketsCount;
            nextUnlockStory = response.NextUnlockStory;

            UpdateView();

            if (completion != null)
            {
                completion.Invoke();
            }
        });
    }
}
