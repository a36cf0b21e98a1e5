/*
 * Shows story search results for the current filter conditions. storySearchRequestCreator builds
 * the request from the controller parameter. When the filter changes, its callback removes this
 * controller's back-key handler and switches to a fresh StoryFilteringController with the new
 * parameter. Once the response is stored, onAppear adds the list view, wires release, ticket-count
 * and reload callbacks, and replaces the back-key handler with one that returns to
 * StoryTopController. Releasing a story sends a release request and, on status code 0, reloads the
 * page and then presents the unlock modal.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class StoryFilteringController :
    AppPrefabController
{
    public static string PrefabDirPath { get { return "Prefabs/Story"; } }
    public static string PrefabName { get { return "StoryFilteringController"; } }
    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

    [SerializeField]
    private StorySearchRequestCreator storySearchRequestCreator;
    [SerializeField]
    private UILabel notFoundMessage;
    [SerializeField]
    private UILabel storyReleaseTicketCount;

    StoryListView listView;
    StorySearchResponse response;
    int releaseTicketsCount;
    /// <summary>
    /// Holds the handler currently registered with BackKeyService. It first holds the parameter's
    /// BackKeyAction and is replaced in onAppear, so it can be removed before switching
    /// controllers.
    /// </summary>
    Action backKeyAction;

    public override void onWillAppear(
        ControllerParameter controllerParameter,
        Action<IControllerTransitionStatus> completion)
    {
        // Removing the handler before switching keeps this instance's back-key handler from
        // staying registered alongside the next controller's.
        storySearchRequestCreator.Initialize(controllerParameter, (_param) =>
        {
            Service<BackKeyService>.SharedInstance.RemoveControllerType(backKeyAction);
            AppApplication.SwitchController<StoryFilteringController>(_param);
        });

        var request = storySearchRequestCreator.CreateRequest();
        CommunicateServerOnWillAppear(request, (_response) =>
        {
            response = _response as StorySearchResponse;
            releaseTicketsCount = response.StoryReleaseTicketsCount;
            // The parameter's back-key action is stored only when the request completes through
            // this success callback.
            backKeyAction = controllerParameter.BackKeyAction;
            completion.Invoke(ControllerTransitionStatus.Completed);
        }, completion);
    }

    public override void onAppear()
    {
        listView = AddView<StoryListView>(StoryListView.Prefab, LayerDefine.LayerDepth.UILayerL1);
        listView.OnReleaseStory = OnReleaseStory;
        // Keeps the local count and the label in step whenever the list view reports a new ticket
        // count, for example after a release uses a ticket.
        listView.OnChangeReleaseTicketsCount = (int _releaseTicketsCount) =>
        {
            releaseTicketsCount = _releaseTicketsCount;
            storyReleaseTicketCount.TrySetText(releaseTicketsCount);
        };
        listView.OnReload = () =>
        {
            listView.ReloadPage();
        };

        UpdateView();

        // The old handler is removed before the new one is added, so only one handler from this
        // controller is registered at a time.
        Service<BackKeyService>.SharedInstance.RemoveControllerType(backKeyAction);
        backKeyAction = () =>
        {
            AppApplication.SwitchController<StoryTopController>(storySearchRequestCreator.CreateControllerParameter());
        };
        Service<BackKeyService>.SharedInstance.AddControllerType(backKeyAction);
    }

    private void UpdateView()
    {
        // The not-found message is shown when the response has no stories, whether the list is
        // null or empty.
        notFoundMessage.TrySetActive(response.Stories.IsNullOrEmpty());
        storyReleaseTicketCount.TrySetText(releaseTicketsCount);

        // Locked view type for unreleased stories; the flags differ from the favourites list only
        // in this type, the title and the eleventh argument.
        var unReleaseViewType = StoryListView.UnReleaseViewType.Locked;
        listView.Initialize(
                    unReleaseViewType,
                    true,
                    AppLocalization.Dictionary.StoryFindResult,
                    response.StoryIds,
                    response.UnreadStoryIds,
                    response.PerPage,
                    response.Stories,
                    response.UserReleasedStories,
                    null,
                    releaseTicketsCount,
                    false,
                    false);
        listView.OnReleaseStory = OnReleaseStory;
    }

    /// <summary>
    /// Only AppStatusCode 0 continues; other codes do nothing here. The unlock modal is presented
    /// by the parent controller after the page reload finishes, so it appears over the refreshed
    /// list.
    /// </summary>
    private void OnReleaseStory(Story story)
    {
        var request = new StoryReleaseRequest(story.Id);
        CommunicateServer(request, (_response) =>
        {
            if (_response.AppStatusCode == 0)
            {
            	listView.ReloadPage(()=>{
                    var updateView = this.ParentController().PresentModalView<UnlockStoryView>(UnlockStoryView.Prefab, LayerDefine.LayerDepth.ModalLayerL1);
            		updateView.SetMainStory(story.Chapter, story, true);
                    updateView.PlayAnimation();
            	});
            }
        });
    }
}
