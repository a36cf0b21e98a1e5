/*
 * Opens story details from a list of stories. The story is fetched from the server, and the
 * response decides whether the released or the locked detail prefab is presented; both are wired
 * to OnClickRead. Locked stories go through the same path.
 */
using UnityEngine;

public class ManagementStoryListView : StoryListView {
	[SerializeField]
	ManagementStoryDetailView storyDetailViewPrefab;
	[SerializeField]
	ManagementStoryDetailView lockedStoryDetailViewPrefab;

	public override void OnClickDetail (Story story)
	{
		StoryDetailRequest request = new StoryDetailRequest (story.Id);
		this.ParentController ().CommunicateServer (request, (ServerResponse _response) => {
			StoryDetailResponse response = _response as StoryDetailResponse;
			ManagementStoryDetailView view = this.ParentController().PresentModalView<ManagementStoryDetailView>(
				this.GetStoryDetailViewPrefabGameObject(response.UserReleasedStory),true);
			view.Initialize(response.Story, response.UserReleasedStory, response.Characters, response.AssetDictionary, this.OnClickRead);
		});
	}

	public override void OnClickLockedStory (Story story)
	{
		this.OnClickDetail (story);
	}

	private GameObject GetStoryDetailViewPrefabGameObject(UserReleasedStory userReleasedStory)
	{
		// A null release record means the story is locked.
		if (null != userReleasedStory) {
			return this.storyDetailViewPrefab.gameObject;
		} else {
			return this.lockedStoryDetailViewPrefab.gameObject;
		}
	}
}
