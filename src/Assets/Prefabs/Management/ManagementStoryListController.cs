/*
 * Lists management stories, with a switch that limits the list to locked stories. The full list is
 * fetched before the screen appears. The locked-only list is fetched the first time the switch is
 * turned on and is then reused. The bool UpdateView chooses or fetches a response, and the
 * response UpdateView rebinds the single list view with it.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class ManagementStoryListController : AppPrefabController
{
    [SerializeField]
    private StoryListView storyListViewPrefab;
	[SerializeField]
	private SwitchButton lockedSwitch;

	private ManagementStoryListResponse allResponse;
	private ManagementStoryListResponse lockedOnlyResponse;

	private StoryListView listView;
	
	 public static string PrefabDirPath
	 {
		 get
		 {
			 return "Prefabs/Management";
		 }
	 }

	 public static string PrefabName
	 {
		 get
		 {
			 return "ManagementStoryListController";
		 }
	 }
	 protected override string BGMAssetCode => PreloadAssetCodes.BGMMain;

	public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
	    var request = new ManagementStoryListRequest();
	    CommunicateServerOnWillAppear(request, _response =>
	    {
		    allResponse = _response as ManagementStoryListResponse;
		    completion(ControllerTransitionStatus.Completed);
	    }, completion);
    }

    public override void onAppear()
    {
	    // The screen opens showing all stories.
	    var lockedOnly = false;
	    
	    listView = AddView<StoryListView>(storyListViewPrefab.gameObject, LayerDefine.LayerDepth.UILayerL1);
	    UpdateView(lockedOnly);

	    // The switch is set up after the first draw; each toggle calls the bool UpdateView.
	    lockedSwitch.Initialize(UpdateView, lockedOnly);
    }
    
    private void UpdateView(bool lockedOnly)
    {
	    // The locked-only list is requested once; later toggles reuse lockedOnlyResponse.
	    if (lockedOnly && lockedOnlyResponse == null)
	    {
		    var request = new ManagementStoryListRequest();
		    request.LockedOnly = true;
		    CommunicateServer(request, _response =>
		    {
			    lockedOnlyResponse = _response as ManagementStoryListResponse;
			    UpdateView(lockedOnlyResponse);
		    });
	    }
	    else
	    {
		    UpdateView(lockedOnly ? lockedOnlyResponse : allResponse);
	    }
    }
    
    private void UpdateView(ManagementStoryListResponse response)
    {
	    // No story ids are excluded.
	    var exclusiveStoryIds = new List<int>();

	    listView.Initialize(StoryListView.UnReleaseViewType.Locked, false, AppLocalization.Dictionary.ManagementStoryList,
		    response.StoryIds, exclusiveStoryIds, response.PerPage, response.Stories, response.UserReleasedStories);
    }
}
