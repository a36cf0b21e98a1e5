/*
 * Lists the user's favourite stories. onWillAppear sends a search request limited to favourites,
 * stores the stories, released-story records, id lists, page size and release ticket count from
 * the response, and then completes the transition. onAppear creates the list view, makes its
 * reload callback reload the current page, sets the header title, and calls UpdateView. UpdateView
 * shows an empty message when there are no stories and passes the stored data to the list view.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class StoryFavoriteListController :
    AppPrefabController
{
    public static string PrefabDirPath { get { return "Prefabs/Story"; } }
    public static string PrefabName { get { return "StoryFavoriteListController"; } }
    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

    [SerializeField]
    private UILabel noFavoriteMessage;
    [SerializeField]
    private Header header;
    [SerializeField]
    private UILabel storyReleaseTicketCount;

    private StoryListView listView;
    private List<Story> stories;
    private List<UserReleasedStory> releasedStories;
    private List<int> storyIds;
    private List<int> unreadStoryIds;
    /// <summary>
    /// Page size as reported by the search response; it stays 0 until the response arrives.
    /// </summary>
    private int perPage = 0;
    private int releaseTicketsCount;

    public override void onWillAppear(
        ControllerParameter controllerParameter,
        Action<IControllerTransitionStatus> completion)
    {
        var request = new StorySearchRequest();
        // The same search request type as elsewhere, restricted to favourites.
        request.FavoriteOnly = true;
        CommunicateServerOnWillAppear(request, (_response) =>
        {
            var response = _response as StorySearchResponse;
            stories = response.Stories;
            releasedStories = response.UserReleasedStories;
            storyIds = response.StoryIds;
            unreadStoryIds = response.UnreadStoryIds;
            perPage = response.PerPage;
            releaseTicketsCount = response.StoryReleaseTicketsCount;
            completion.Invoke(ControllerTransitionStatus.Completed);
        }, completion);
    }

    public override void onAppear()
    {
        // The list view is created only here, so UpdateView must not run before onAppear.
        listView = AddView<StoryListView>(StoryListView.Prefab, LayerDefine.LayerDepth.UILayerL1);
        listView.OnReload = () =>
        {
            listView.ReloadPage();
        };

        header.SetParentTitle(AppLocalization.Dictionary.Story);
        UpdateView();
    }

    private void UpdateView()
    {
        // The message is shown when stories is null or empty.
        noFavoriteMessage.TrySetActive(stories.IsNullOrEmpty());
        storyReleaseTicketCount.TrySetText(releaseTicketsCount);

        // Compared with the filtering controller's call, this one uses the Nothing view type, the
        // favourite title and true in place of false for the eleventh argument; the other flags
        // match.
        var unReleaseViewType = StoryListView.UnReleaseViewType.Nothing;
        listView.Initialize(
                    unReleaseViewType,
                    true,
                    AppLocalization.Dictionary.CharacterFavorite,
                    storyIds,
                    unreadStoryIds,
                    perPage,
                    stories,
                    releasedStories,
                    null,
                    releaseTicketsCount,
                    true,
                    false);
    }
}
