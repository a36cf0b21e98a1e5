/*
 * Shows one page of posts in a topic thread. onWillAppear fetches the page with a
 * TopicDetailRequest. Each later change (paging, refresh, previous or next thread, posting or
 * deleting) sends a new request. Its response goes through UpdateData, which replaces the cached
 * topic, posts, pagination and lookup maps. Then UpdateView redraws the header, pagination, thread
 * buttons and scroll view. The edit-mode flag is shared state: each newly built post item receives
 * it, and SetEditMode toggles the navigation buttons and existing items.
 */
using System;
using System.Collections.Generic;
using GameKit;

using UnityEngine;

using Type = System.Type;

/// <summary>
/// スレッド詳細画面.
/// </summary>
public class TopicDetailController : AppPrefabController
{
	/// <summary>
	/// TopicType's key string is the enum type's name, so callers should use these constants rather
	/// than literals.
	/// </summary>
	public class ParameterKey
	{
		public static readonly string TopicId = "TopicId";
		public static readonly string TopicType = typeof(Topic.TopicType).Name;
	}

	[SerializeField] UILabel             header;
	[SerializeField] GKUIScrollView      scrollView;
	[SerializeField] PostScrollViewItem  friendPostScrollViewItemPrefab;
	[SerializeField] PostScrollViewItem  myPostScrollViewItemPrefab;
	[SerializeField] ScrollViewItem      postScrollViewItemBottomPrefab;
	[SerializeField] PaginationViewModel paginationViewModel;
	[SerializeField] UILabel             noPostMessage;
	[SerializeField] ArrowButton         paginationButton;
	[SerializeField] NavigationButton    postButton;
	[SerializeField] NavigationButton    refreshButton;
	[SerializeField] NavigationButton    previousThreadButton;
	[SerializeField] NavigationButton    nextThreadButton;
	[SerializeField] NavigationButton    editModeButton;

	Topic                        topic;
	List<Post>                   posts;
	Dictionary<string, User>     userMap;
	Dictionary<int, Card>        cardMap;
	Dictionary<string, Asset>    assetMap;
	Pagination                   currentPagination;
	/// <summary>
	/// Upper bound for topic.SeqNum taken from the last response. It is compared against SeqNum to
	/// enable the next-thread button and to guard OnClickNextThread.
	/// </summary>
	int                          maxSeqNum;
	/// <summary>
	/// Passed into each post item when it is created, so a rebuilt list keeps the current mode.
	/// </summary>
	bool                         editMode = false;

	public static string PrefabDirPath { get { return "Prefabs/Topic"; } }

	public static string PrefabName { get { return typeof(TopicDetailController).Name; } }

	/// <summary>
	/// completion is called only after UpdateData has cached the response, so UpdateView in
	/// onAppear can rely on topic, posts and maps being set. completion is also passed as the third
	/// argument to the request call.
	/// </summary>
	public override void onWillAppear(GameKit.ControllerParameter controllerParameter, System.Action<GameKit.IControllerTransitionStatus> completion)
	{
		int topicId      = controllerParameter.GetValue<int>(ParameterKey.TopicId);
		Topic.TopicType topicType = controllerParameter.GetValue<Topic.TopicType>(ParameterKey.TopicType);
		CommunicateServerOnWillAppear(new TopicDetailRequest(topicId),
		_response =>
		{
			this.UpdateData(_response as TopicDetailResponse);
			completion(GameKit.ControllerTransitionStatus.Completed);
		}, completion);
	}

	public override void onAppear()
	{
		// The edit-mode button starts out entering edit mode. SetEditMode replaces this handler
		// each time it runs.
		this.paginationButton.Initialize(GoPreviousPage, GoNextPage);
		this.previousThreadButton.OnSelected = OnClickPreviousThread;
		this.nextThreadButton.OnSelected     = OnClickNextThread;
		this.editModeButton.OnSelected       = () =>
		{
			SetEditMode(true);
		};
		UpdateView();
	}

	/// <summary>
	/// Builds one item per post plus a trailing bottom item, so the scroll view gets at least one
	/// item even when posts is empty.
	/// </summary>
	public void SetUpScrollView()
	{
		List<ScrollViewItem> items = new List<ScrollViewItem>();

		foreach (Post post in posts)
		{
			items.Add(CreateScrollViewItem(post));
		}

		// The bottom item is a plain ScrollViewItem, which is why SetEditMode casts each item and
		// skips those that are not post items.
		items.Add(GameObjectUtil.CreateGameObject(postScrollViewItemBottomPrefab.gameObject, gameObject).GetComponent<ScrollViewItem>());

		scrollView.Initialize(items);
	}

	/// <summary>
	/// Picks the own-post prefab when the poster id equals the logged-in user's id. The user and
	/// card lookups use indexers. So the response must list every poster in Users and each poster's
	/// QuestLeaderCardId in QuestLeaderCards, or a KeyNotFoundException is thrown.
	/// </summary>
	private ScrollViewItem CreateScrollViewItem(Post post)
	{
		GameObject prefab = null;
		if (post.UserId.Equals(Service<UserService>.SharedInstance.User.Id))
		{
			prefab = myPostScrollViewItemPrefab.gameObject;
		}
		else
		{
			prefab = friendPostScrollViewItemPrefab.gameObject;
		}

		GameObject gameObject = GameObjectUtil.CreateGameObject(prefab, this.gameObject);

		var user = this.userMap[post.UserId];
		var card = this.cardMap[user.QuestLeaderCardId];

		var item = gameObject.GetComponent<PostScrollViewItem>();
		// DeletePost becomes the item's delete callback.
		item.Initialize(post, user, card, this.assetMap, DeletePost, this.editMode);

		return item;
	}

	/// <summary>
	/// When there is no next page, Page is left unset and the request still goes to the server.
	/// </summary>
	private void GoNextPage()
	{
		var request = new TopicDetailRequest(topic.Id);

		if (currentPagination.HasNext)
		{
			request.Page = currentPagination.NextPage.Value;
		}

		Refresh(request);
	}

	private void GoPreviousPage()
	{
		var request = new TopicDetailRequest(topic.Id);

		if (currentPagination.HasPrevious)
		{
			request.Page = currentPagination.PreviousPage.Value;
		}

		Refresh(request);
	}

	/// <summary>
	/// Sends through the parent controller. With no argument, it reloads the current topic without
	/// setting Page.
	/// </summary>
	private void Refresh(TopicDetailRequest request = null)
	{
		if (request == null)
		{
			request = new TopicDetailRequest(topic.Id);
		}

		this.ParentController().CommunicateServer(request, _response =>
		{
			UpdateData(_response as TopicDetailResponse);
			UpdateView();
		    // Lets Unity unload assets no longer referenced once the old items have been replaced.
		    Resources.UnloadUnusedAssets();
		});
	}

	/// <summary>
	/// userMap and cardMap are rebuilt from scratch on each response. If an id appears twice, the
	/// first entry wins, because later duplicates are skipped rather than passed to Add, which
	/// would throw.
	/// </summary>
	private void UpdateData(TopicDetailResponse response)
	{

		this.topic = response.Topic;
		this.posts = response.Posts;
		this.currentPagination = response.Pagination;
		this.assetMap = response.AssetDictionary;
		this.maxSeqNum = response.MaxSeqNum;

		this.userMap = new Dictionary<string, User>();
		foreach (var user in response.Users)
		{
			if (!this.userMap.ContainsKey(user.Id))
			{
				this.userMap.Add(user.Id, user);
			}
		}

		this.cardMap = new Dictionary<int, Card>();
		foreach (var card in response.QuestLeaderCards)
		{
			if (!this.cardMap.ContainsKey(card.ID))
			{
				this.cardMap.Add(card.ID, card);
			}
		}
	}

	private void UpdateView()
	{
		UIUtil.TrySetText(header, topic.TitleWithSeqNum);

		paginationViewModel.BindEntityToView(this.currentPagination);
		paginationButton.UpdateByPagination(this.currentPagination);

		// On an empty page the message is shown, and the list is still rebuilt with only the
		// bottom item.
		noPostMessage.gameObject.SetActive(this.posts.Count == 0);

		UpdateThreadButton();

		SetUpScrollView();
	}

	/// <summary>
	/// SeqNum 1 is treated as the first thread. For example, SeqNum 1 with maxSeqNum 3 grays out
	/// previous and enables next; SeqNum 3 with maxSeqNum 3 enables previous and grays out next.
	/// </summary>
	private void UpdateThreadButton()
	{
		if (this.topic.SeqNum > 1)
		{
			previousThreadButton.ChangeButtonType(NavigationButton.ButtonType.SquareWhite);
			previousThreadButton.EnableButton();
		}
		else
		{
			previousThreadButton.ChangeButtonType(NavigationButton.ButtonType.SquareGray);
			previousThreadButton.DisableButton();
		}

		if (this.topic.SeqNum < this.maxSeqNum)
		{
			nextThreadButton.ChangeButtonType(NavigationButton.ButtonType.SquareWhite);
			nextThreadButton.EnableButton();
		}
		else
		{
			nextThreadButton.ChangeButtonType(NavigationButton.ButtonType.SquareGray);
			nextThreadButton.DisableButton();
		}
	}

	/// <summary>
	/// Only a confirmed delete reaches the server. After it succeeds, the topic is reloaded through
	/// Refresh.
	/// </summary>
	private void DeletePost(Post post)
	{
		var view = this.PresentModalView<PostDeleteConfirmDialogView>(PostDeleteConfirmDialogView.Prefab, true, true);
		view.SetPost(post);
		view.OnDelete = () =>
		{
			var request = new DeletePostRequest(post.Id);
			CommunicateServer(request, _response =>
			{
				this.Refresh();
			});
		};
	}

	/// <summary>
	/// <param name="editMode">Edit mode.</param>
	/// </summary>
	private void SetEditMode(bool editMode)
	{
		// Entering edit mode disables refresh, thread navigation and posting, and turns the edit
		// button into a Done button that calls back with false. Leaving restores them, and the
		// thread buttons are re-evaluated by UpdateThreadButton so the first and last thread
		// limits still apply. Existing post items are switched in place rather than rebuilt.
		this.editMode = editMode;
		if (editMode)
		{
			this.refreshButton.ChangeButtonType(NavigationButton.ButtonType.SquareGray);
			this.refreshButton.DisableButton();

			this.previousThreadButton.ChangeButtonType(NavigationButton.ButtonType.SquareGray);
			this.previousThreadButton.DisableButton();
			this.nextThreadButton.ChangeButtonType(NavigationButton.ButtonType.SquareGray);
			this.nextThreadButton.DisableButton();

			this.editModeButton.ChangeText(AppLocalization.Dictionary.TopicPostEditDoneButton);
			this.editModeButton.ChangeButtonType(NavigationButton.ButtonType.SquareWhite);
			this.editModeButton.OnSelected = () =>
			{
				SetEditMode(false);
			};

			this.postButton.ChangeButtonType(NavigationButton.ButtonType.BasicGray);
			this.postButton.DisableButton();
		}
		else
		{
			this.refreshButton.ChangeButtonType(NavigationButton.ButtonType.SquareBlue);
			this.refreshButton.EnableButton();

			UpdateThreadButton();

			this.editModeButton.ChangeText(AppLocalization.Dictionary.TopicPostEditModeButton);
			this.editModeButton.ChangeButtonType(NavigationButton.ButtonType.SquareRed);
			this.editModeButton.OnSelected = () =>
			{
				SetEditMode(true);
			};

			this.postButton.ChangeButtonType(NavigationButton.ButtonType.BasicYellow);
			this.postButton.EnableButton();
		}

		foreach (var item in this.scrollView.ScrollViewItems)
		{
			var postItem = item as PostScrollViewItem;
			if (postItem != null)
			{
				postItem.SetEditMode(editMode);
			}
		}
	}

	#region Events

	public void OnClickRefresh()
	{
		Refresh();
	}

	public void OnClickPreviousThread()
	{
		// This guard mirrors UpdateThreadButton. The response replaces the whole page just as
		// Refresh does.
		if (this.topic.SeqNum > 1)
		{
			var request = new TopicPreviousThreadRequest(topic.Id);
			CommunicateServer(request, _response =>
			{
				UpdateData(_response as TopicDetailResponse);
				UpdateView();
			    Resources.UnloadUnusedAssets();
			});
		}
	}

	public void OnClickNextThread()
	{
		// Requests the next thread only while SeqNum is below maxSeqNum.
		if (this.topic.SeqNum < this.maxSeqNum)
		{
			var request = new TopicNextThreadRequest(topic.Id);
			CommunicateServer(request, _response =>
			{
				UpdateData(_response as TopicDetailResponse);
				UpdateView();
			    Resources.UnloadUnusedAssets();
			});
		}
	}

	public void OnClickPost()
	{
		// The input view is opened at ModalLayerL2 on the parent controller. It closes only in the
		// success callback of the post, so a failed post leaves the view open.
		var view = this.ParentController().PresentModalView<InputPostView>(InputPostView.Prefab, LayerDefine.LayerDepth.ModalLayerL2, true, true);
		view.Initialize(string.Empty, _text =>
		{
			var request = new TopicPostRequest(topic.Id, _text);
			this.ParentController().CommunicateServer(request, _response =>
			{
                OnClickRefresh();
                view.Close();

				});
		});
	}

	#endregion
}
