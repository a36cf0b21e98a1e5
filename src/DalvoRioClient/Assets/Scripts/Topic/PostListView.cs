/*
 * Lists a topic's posts in a scroll view. The user's own posts and other users' posts are built
 * from different prefabs, and a get-next button is appended while more pages exist. Initialize
 * sets the topic and the header. Refresh loads the first page and replaces the posts and assets,
 * while GetNextPage appends the next page and moves the view by the saved scroll offset. Both
 * paths merge users into userMap, where each item looks up its author. Posting opens an input
 * modal, sends the text, then refreshes.
 */
using UnityEngine;
using System.Collections.Generic;
using GameKit;

public class PostListView : PlainView
{
	[SerializeField] private UILabel header;
	[SerializeField] private GKUIScrollView scrollView;
	[SerializeField] private PostScrollViewItem friendPostScrollViewItemPrefab;
	[SerializeField] private PostScrollViewItem myPostScrollViewItemPrefab;
	[SerializeField] private ButtonScrollViewItem getNextScrollViewItemPrefab;
	private Topic topic;
	private List<Post> posts;
	/// <summary>
	/// Authors gathered across responses; only Initialize replaces this map.
	/// </summary>
	private Dictionary<string, User> userMap;
	private Dictionary<string, Asset> assetMap;
	private Pagination currentPagination;

	public static GameObject Prefab {
		get { return Resources.Load<GameObject> ("Prefabs/Topic/PostListView"); }
	}

	public void Initialize (Topic topic)
	{
		this.topic = topic;
		userMap = new Dictionary<string, User> ();
		header.TrySetText (topic.TitleWithSeqNum);
	}

	/// <summary>
	/// Needs posts and currentPagination from a previous Refresh or GetNextPage. Each call builds
	/// every item again, so the get-next button is present only when the latest page reports more.
	/// </summary>
	public void SetUpScrollView ()
	{
		List<ScrollViewItem> scrollViewItems = new List<ScrollViewItem> ();
		foreach (var post in posts) {
			scrollViewItems.Add (CreateScrollViewItem (post));
		}

		if (currentPagination.HasNext) {
			scrollViewItems.Add (CreateGetNextScrollViewItem ());
		}

		scrollView.Initialize (scrollViewItems, 0);
	}

	private ScrollViewItem CreateScrollViewItem (Post post)
	{
		GameObject scrollViewItemPrefab = null;
		// The author id is compared with the signed-in user's id to choose between the two post
		// prefabs.
		if (post.UserId.Equals (GameKit.Service<UserService>.SharedInstance.User.Id)) {
			scrollViewItemPrefab = myPostScrollViewItemPrefab.gameObject;
		}
		else {
			scrollViewItemPrefab = friendPostScrollViewItemPrefab.gameObject;
		}
		var go = GameObjectUtil.CreateGameObject (scrollViewItemPrefab, this.gameObject);
		var instance = go.GetComponent<PostScrollViewItem> ();
		// The userMap indexer throws if the author is missing, so every response must include the
		// users for its posts.
		instance.Initialize (post, userMap [post.UserId], null, assetMap);
		return instance;
	}

	private ScrollViewItem CreateGetNextScrollViewItem ()
	{
		var getNextscrollViewItemPrefab = getNextScrollViewItemPrefab.gameObject;
		var go = GameObjectUtil.CreateGameObject (getNextscrollViewItemPrefab, this.gameObject);
		var instance = go.GetComponent<ButtonScrollViewItem> ();
		instance.onClick = (_item) => {
			GetNextPage ();
		};
		return instance;
	}

	private void GetNextPage ()
	{
		var request = new TopicDetailRequest (topic.Id);
		// Page is set only when a next page is known; otherwise the request goes out without it.
		if (currentPagination.HasNext) {
			request.Page = currentPagination.NextPage.Value;
		}
		// The scroll position is saved before the request, and the rebuilt view is later moved by
		// this offset with MoveRelative.
		var currentOffset = scrollView.GetScrollView().transform.localPosition;

		this.ParentController ().CommunicateServer (request, (_response) => {
			var receivedResponse = _response as TopicDetailResponse;

			topic = receivedResponse.Topic;

			// Posts are appended rather than replaced, so the list grows page by page.
			posts.AddRange (receivedResponse.Posts);

			// This page's users are keyed by id and merged into userMap, which
			// CreateScrollViewItem reads.
			Dictionary<string, User> tmpUserMap = new Dictionary<string, User> ();
			receivedResponse.Users.ForEach ((_user) => {
				tmpUserMap.Merge (_user.Id, _user);
			});
			userMap.Merge (tmpUserMap);

			// Assets are merged here, while Refresh replaces assetMap outright.
			assetMap.Merge(receivedResponse.AssetDictionary);

			currentPagination = receivedResponse.Pagination;

			SetUpScrollView ();
			scrollView.GetScrollView().MoveRelative(currentOffset);
		});
	}

	private void Refresh ()
	{
		this.ParentController ().CommunicateServer (new TopicDetailRequest (topic.Id), _response => {
			var response = _response as TopicDetailResponse;

			topic = response.Topic;
			// Refresh replaces the posts with the first page, discarding any pages appended by
			// GetNextPage, but userMap keeps merging.
			posts = response.Posts;

			Dictionary<string, User> tmpUserMap = new Dictionary<string, User> ();
			response.Users.ForEach ((_user) => {
				tmpUserMap.Merge (_user.Id, _user);
			});
			userMap.Merge (tmpUserMap);

			assetMap = response.AssetDictionary;

			currentPagination = response.Pagination;

			SetUpScrollView ();
		});
	}

	public void OnClickRefresh ()
	{
		Refresh ();
	}

	public void OnClickPost ()
	{
		var inputPostView = this.ParentController ().PresentModalView<InputPostView> (InputPostView.Prefab, LayerDefine.LayerDepth.ModalLayerL2, true, true);
		// The text entered in the modal becomes the body of a post request for the current topic.
		inputPostView.Initialize (string.Empty, (_text) => {
			var request = new TopicPostRequest (topic.Id, _text);
			this.ParentController ().CommunicateServer (request, _response => {
				// 投降ボタンを押した後トピック画面表示時に書き込み画面が残る為, トピックをリフレッシュさせているメソッド呼び出した後で書き込み画面を非表示にさせる.
				OnClickRefresh ();
				inputPostView.Close ();
			});
		});
	}
}
