/*
 * Story top menu. onWillAppear fetches the top data, keeps the latest read story and sets up the
 * search request creator, whose callback opens the filtering screen. onAppear enables or grays out
 * the latest-read button and, during the main-story tutorial, guides the player to the main
 * chapter button. Every menu button goes through the private SwitchController, which attaches a
 * back-key action that returns to this screen with parameters newly created by the search request
 * creator.
 */
using System;
using UnityEngine;

using GameKit;

public class StoryTopController : AppPrefabController
{
    [SerializeField]
    UIButton mainStoryButton;
    [SerializeField]
    UIButton latestReadedStoryButton;
    [SerializeField]
    UISprite latestReadedStoryButtonSprite;
    [SerializeField]
    UILabel latestReadedStoryButtonLabel;
    [SerializeField]
    StorySearchRequestCreator storySearchRequestCreator;

    /// <summary>
    /// The whole response is kept because OnClickLatestReadedStory reads LatestReadedStory from it
    /// again.
    /// </summary>
    StoryTopResponse storyTopResponse;
    Story latestReadedStory;

    public static string PrefabDirPath { get { return "Prefabs/Story"; } }
    public static string PrefabName { get { return "StoryTopController"; } }

    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

    public override void onWillAppear(ControllerParameter controllerParameter, System.Action<IControllerTransitionStatus> completion)
    {
        var request = new StoryTopRequest();
        CommunicateServerOnWillAppear(request, (ServerResponse _response) => {
            storyTopResponse = _response as StoryTopResponse;
            latestReadedStory = storyTopResponse.LatestReadedStory;
            // The creator receives the incoming parameters before the transition completes.
            storySearchRequestCreator.Initialize(controllerParameter, (ControllerParameter _param) => {
                AppApplication.SwitchController<StoryFilteringController>(_param);
            });
            completion.Invoke(ControllerTransitionStatus.Completed);
        }, completion);
    }

    public override void onAppear()
    {
        UpdateView();

        //チュートリアル
        if (!TutorialConductor.IsPassedCheckPoint(TutorialConductor.CheckPointType.MainStory))
        {
            // During the tutorial the history is cleared, and tapping the guide goes straight to
            // the main chapter list.
            ClearTransitionHistory();

            TutorialConductor.ViewTapGuide<UIButton>(mainStoryButton, (TutorialTapGuideView _view) => {
                OnClickChapterMain();
            });
        }
    }

    private void UpdateView()
    {
        // Null means there is no latest read story, so the button is disabled and shows its
        // inactive sprite and gray label.
        if (latestReadedStory != null)
        {
            latestReadedStoryButton.isEnabled = true;
            latestReadedStoryButtonSprite.spriteName = "icon_story_lastread_active";
            latestReadedStoryButtonLabel.color = AppColor.Get(AppColor.Type.DarkBlue);
        }
        else
        {
            latestReadedStoryButton.isEnabled = false;
            latestReadedStoryButtonSprite.spriteName = "icon_story_lastread_inactive";
            latestReadedStoryButtonLabel.color = AppColor.Get(AppColor.Type.Gray);
        }
    }

    public void OnClickChapterMain()
    {
        SwitchController<StoryChapterMainListController>();
    }

    public void OnClickChapterEvent()
    {
        SwitchController<StoryChapterEventListController>();
    }

    public void OnClickChapterCharacter()
    {
        SwitchController<StoryChapterCharacterController>();
    }

    public void OnClickStill()
    {
        SwitchController<StoryStillCharacterListController>();
    }

    public void OnClickFavorite()
    {
        SwitchController<StoryFavoriteListController>();
    }

    public void OnClickLatestReadedStory()
    {
        var param = new ControllerParameter();
        // The button is disabled when this is null, so a story is present here. For example, story
        // 42 in chapter 7 opens chapter 7's list focused on story 42, with its detail dialog
        // opened.
        var story = storyTopResponse.LatestReadedStory;
        param.Add(StoryListController.ParameterKey.ChapterId, story.ChapterId);
        param.Add(StoryListController.ParameterKey.FocusedStoryId, story.Id);

        //generize method が使えないため、詳細ダイアログ開きたい時だけ Configにパラメータを加える
        param.Add(StoryListController.ParameterKey.DetailDialogOpeningStoryId, story.Id);
        SwitchController<StoryListController>(param);
    }

    private void SwitchController<T>() where T : IController
    {
        ControllerParameter param = new ControllerParameter();
        SwitchController<T>(param);
    }

    private void SwitchController<T>(ControllerParameter param) where T : IController
    {
        // Going back does not use the transition history; it switches by this controller's type
        // name with parameters that storySearchRequestCreator creates at the moment the back key
        // is pressed.
        param.BackKeyAction = () => 
        {
            ControllerParameter _param = storySearchRequestCreator.CreateControllerParameter();
            AppApplication.SwitchController(GetType().Name, _param );
        };

        AppApplication.SwitchController<T>(param);
    }
}
