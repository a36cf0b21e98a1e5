/*
 * Builds a paged, scrollable list of stories and handles reading, detail, favorite and release
 * clicks on its items. Initialize stores the full ID list and the first page, and SetUpScrollView
 * turns the current page into item widgets. The page buttons call LoadPage, which asks the server
 * for that page's stories and release records, merges the records into releasedStories and
 * rebuilds the widgets. Reading opens StoryViewer, and detail opens a modal whose buttons lead
 * back into OnClickRead and OnClickLockedStory. Releasing only confirms with the user and then
 * raises OnReleaseStory. Paging state and release state live in the fields below, and
 * SetUpScrollView and UpdatePaging depend on perPage being above zero, which Initialize ensures.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// ストーリーの一覧 (章・キャラクター・お気に入り・検索結果など)
/// 解放済みのストーリーは読む・詳細・お気に入り、未解放のストーリーは鍵付きで出して解放チケットで解放できる
/// storyIds が一覧の全ストーリー、stories はそのうち perPage 件ずつのページの中身 (最初のページ)
/// </summary>
public class StoryListView : PlainView
{
	/// <summary>
	/// 未解放のストーリーの見せ方
	/// </summary>
	public enum UnReleaseViewType
	{
		/// <summary>出さない (次に解放されるストーリーだけ鍵付きで出す)</summary>
		Nothing,
		/// <summary>鍵付きで出す</summary>
		Locked,
	}

	public static GameObject Prefab
	{
		get { return Resources.Load<GameObject>("Prefabs/Story/StoryListView"); }
	}

	[SerializeField]
	private UILabel title;
	[SerializeField]
	private ListScrollView scrollView;
	[SerializeField]
	private StoryScrollViewItem scrollViewItemPrefab;
	[SerializeField]
	private StoryScrollViewItem lockedScrollViewItemPrefab;
	[SerializeField]
	private UIWidget unReleaseLinePrefab;
	[SerializeField]
	private UILabel pageLabel;
	[SerializeField]
	private UIButton previousPageButton;
	[SerializeField]
	private UIButton nextPageButton;

	/// <summary>
	/// Nothing hides unreleased stories except nextUnlockStory, which is then also appended on the
	/// last page when it is not on that page.
	/// </summary>
	private UnReleaseViewType unReleaseViewType;
	private bool isDrawUnReleaseLine;
	/// <summary>
	/// Full ordered ID list; pages are slices of it, perPage long.
	/// </summary>
	private List<int> storyIds = new List<int>();
	private List<int> unreadStoryIds = new List<int>();
	private int perPage;
	private int currentPage;
	/// <summary>
	/// Stories of currentPage only; they are replaced on each page load.
	/// </summary>
	private List<Story> stories = new List<Story>();
	/// <summary>
	/// Release records accumulated across page loads; a story without a record here is treated as
	/// locked.
	/// </summary>
	private List<UserReleasedStory> releasedStories = new List<UserReleasedStory>();
	private Story nextUnlockStory;
	private int releaseTicketsCount;
	private bool isStoryTypeVisible;
	private bool isReadSeamless;
	/// <summary>
	/// The widget of this story is handed to the scroll view as its focus; 0 or an ID outside the
	/// page gives no focus.
	/// </summary>
	private int focusedStoryId;

	/// <summary>解放ボタンが押された (解放の通信は呼び出し側)</summary>
	public Action<Story> OnReleaseStory { get; set; }

	/// <summary>解放チケットの枚数が変わった</summary>
	public Action<int> OnChangeReleaseTicketsCount { get; set; }

	/// <summary>一覧を読み込み直してほしい (ストーリーを読み終えた後など)</summary>
	public Action OnReload { get; set; }

	/// <summary>並べている項目 (先頭がページの最初のストーリー)</summary>
	public List<UIWidget> Widgets { get; private set; }

	/// <param name="unReleaseViewType">未解放のストーリーの見せ方</param>
	/// <param name="isDrawUnReleaseLine">解放済みと未解放の間に区切り線を引くか</param>
	/// <param name="title">一覧のタイトル</param>
	/// <param name="storyIds">一覧の全ストーリーの ID</param>
	/// <param name="unreadStoryIds">未読のストーリーの ID</param>
	/// <param name="perPage">一ページのストーリー数</param>
	/// <param name="stories">最初のページのストーリー</param>
	/// <param name="releasedStories">解放済みのストーリー</param>
	/// <param name="nextUnlockStory">次に解放されるストーリー</param>
	/// <param name="releaseTicketsCount">解放チケットの枚数</param>
	/// <param name="isStoryTypeVisible">項目にストーリーの種類を出すか</param>
	/// <param name="isReadSeamless">読み終えたら一覧の次のストーリーへ続けられるか</param>
	/// <param name="focusedStoryId">最初に見せるストーリー (0 なら最初の未読)</param>
	public void Initialize(UnReleaseViewType unReleaseViewType, bool isDrawUnReleaseLine, string title,
		List<int> storyIds, List<int> unreadStoryIds, int perPage, List<Story> stories, List<UserReleasedStory> releasedStories,
		Story nextUnlockStory = null, int releaseTicketsCount = 0, bool isStoryTypeVisible = true, bool isReadSeamless = true, int focusedStoryId = 0)
	{
		this.unReleaseViewType = unReleaseViewType;
		this.isDrawUnReleaseLine = isDrawUnReleaseLine;
		this.stories = stories ?? new List<Story>();
		// With no ID list the list is just the given stories, so it has a single page.
		this.storyIds = storyIds ?? this.stories.ConvertAll(_story => _story.Id);
		this.unreadStoryIds = unreadStoryIds ?? new List<int>();
		// A zero or negative perPage falls back to the first page's size (8 stories gives 8) and
		// to at least 1, so PageCount never divides by zero.
		this.perPage = (perPage > 0) ? perPage : Mathf.Max(this.stories.Count, 1);
		this.releasedStories = releasedStories ?? new List<UserReleasedStory>();
		this.nextUnlockStory = nextUnlockStory;
		this.releaseTicketsCount = releaseTicketsCount;
		this.isStoryTypeVisible = isStoryTypeVisible;
		this.isReadSeamless = isReadSeamless;
		// Must come after the fields set above, because FirstUnreadStoryId reads stories,
		// unreadStoryIds and releasedStories.
		this.focusedStoryId = (focusedStoryId != 0) ? focusedStoryId : FirstUnreadStoryId();
		currentPage = 0;

		UIUtil.TrySetText(this.title, title);
		SetUpScrollView();
	}

	/// <summary>
	/// 今のページを読み込み直す
	/// </summary>
	public void ReloadPage(Action completion = null)
	{
		LoadPage(currentPage, completion);
	}

	/// <summary>
	/// ストーリーを読む
	/// </summary>
	/// <param name="story">読むストーリー</param>
	/// <param name="isRemoveOnFinish">読み終えたらストーリーの画面を閉じるか</param>
	/// <param name="completion">読み終えた時 (null なら一覧を読み込み直す)</param>
	public void ReadStory(Story story, bool isRemoveOnFinish, Action completion)
	{
		// The release record supplies the already-read flag; a story with no record counts as
		// unread.
		var released = FindReleasedStory(story.Id);
		// The parent is taken before the viewer opens, so the finish callback can restore its BGM.
		var parent = this.ParentController();
		var parameter = new ControllerParameter
		{
			{ StoryViewer.ParameterKey.Story, story },
			{ StoryViewer.ParameterKey.StoryViewType, StoryViewer.StoryViewType.Normal },
			{ StoryViewer.ParameterKey.IsRemoveOnFinish, isRemoveOnFinish },
			{ StoryViewer.ParameterKey.IsReaded, released != null && released.Readed },
		};
		if (isReadSeamless)
		{
			// Only released stories of the current page are passed, so seamless reading moves only
			// among readable stories in page order.
			parameter.Add(StoryViewer.ParameterKey.Stories, ReleasedStoriesInPage());
		}

		// The finish callback prefers the caller's completion; otherwise it asks the owner to
		// reload the list through OnReload.
		StoryViewer.View(parameter, () =>
		{
			if (parent != null)
			{
				parent.PlayBGM();
			}
			if (completion != null)
			{
				completion();
			}
			else if (OnReload != null)
			{
				OnReload();
			}
		});
	}

	/// <summary>
	/// ストーリーの詳細 (登場キャラクター・ライター) を出す
	/// </summary>
	public virtual void OnClickDetail(Story story)
	{
		var request = new StoryDetailRequest(story.Id);
		this.ParentController().CommunicateServer(request, (ServerResponse _response) =>
		{
			var response = _response as StoryDetailResponse;
			// The detail view's read and release buttons route back into this view, so the same
			// release checks apply from the modal.
			var view = this.ParentController().PresentModalView<StoryDetailView>(StoryDetailView.Prefab, true);
			view.OnClickRead = OnClickRead;
			view.OnClickRelease = OnClickLockedStory;
			// Falls back to the clicked story when the response has none, and to an empty
			// character list when it has no characters.
			view.Initialize(response.Story ?? story, response.Writer, response.UserReleasedStory, response.Characters ?? new List<Character>(), response.AssetDictionary);
		});
	}

	/// <summary>
	/// 未解放のストーリーが押された: 解放チケットがあれば解放を確かめる
	/// </summary>
	public virtual void OnClickLockedStory(Story story)
	{
		var parent = this.ParentController();
		// With zero tickets only a hint dialog is shown and OnReleaseStory is never raised.
		if (releaseTicketsCount <= 0)
		{
			parent.ShowDialogView(AppLocalization.Dictionary.StoryReleaseHintLabel, AppLocalization.Dictionary.StoryReleaseTitle);
			return;
		}
		// The ticket count is not changed here; it changes only when a later LoadPage response
		// reports a different number.
		parent.ShowDialogView(AppLocalization.Dictionary.StoryReleaseConfirmMessage, AppLocalization.Dictionary.StoryReleaseTitle, () =>
		{
			if (OnReleaseStory != null)
			{
				OnReleaseStory(story);
			}
		}, null, false, true, true);
	}

	/// <summary>
	/// 読むボタンが押された: 解放済みなら読み、未解放なら解放へ
	/// </summary>
	public void OnClickRead(Story story)
	{
		// A click from an item or from the detail view goes through the same check: with no
		// release record it goes to the locked flow.
		if (FindReleasedStory(story.Id) == null)
		{
			OnClickLockedStory(story);
			return;
		}
		// The viewer closes on finish and completion is null, so OnReload runs afterwards.
		ReadStory(story, true, null);
	}

	public void OnClickPreviousPage()
	{
		// Ignored on the first page; the button is also hidden there by UpdatePaging.
		if (currentPage > 0)
		{
			LoadPage(currentPage - 1, null);
		}
	}

	public void OnClickNextPage()
	{
		// Ignored on the last page; for example, with 3 pages only pages 0 and 1 can advance.
		if (currentPage < PageCount() - 1)
		{
			LoadPage(currentPage + 1, null);
		}
	}

	private void OnClickSetFavorite(StoryScrollViewItem item)
	{
		// Locked items have no record and cannot be made favorites.
		var released = item.UserReleasedStory;
		if (released == null)
		{
			return;
		}
		// The toggled value is computed now but applied to the record only inside the response
		// callback.
		var favorite = !released.Favorite;
		var request = new StoryMarkFavoriteRequest(item.Story.Id, favorite);
		this.ParentController().CommunicateServer(request, (ServerResponse _response) =>
		{
			released.Favorite = favorite;
			if (item != null)
			{
				item.UserReleasedStory = released;
			}
		});
	}

	// page のストーリーを読み込んで並べ直す
	private void LoadPage(int page, Action completion)
	{
		// A page past the end of storyIds, or an empty list, yields no IDs and is rebuilt locally
		// with no request, so completion runs synchronously.
		var ids = PageStoryIds(page);
		if (ids.Count == 0)
		{
			currentPage = page;
			stories = new List<Story>();
			SetUpScrollView();
			if (completion != null)
			{
				completion();
			}
			return;
		}

		var request = new StoryPagingRequest();
		request.StoryIds = ids;
		// currentPage changes only in the callback, so the page label keeps the old page until the
		// response arrives.
		this.ParentController().CommunicateServer(request, (ServerResponse _response) =>
		{
			var response = _response as StoryPagingResponse;
			currentPage = page;
			stories = response.Stories ?? new List<Story>();
			MergeReleasedStories(response.UserReleasedStories);
			// OnChangeReleaseTicketsCount fires only when the server count differs from the stored
			// one.
			if (releaseTicketsCount != response.StoryReleaseTicketsCount)
			{
				releaseTicketsCount = response.StoryReleaseTicketsCount;
				if (OnChangeReleaseTicketsCount != null)
				{
					OnChangeReleaseTicketsCount(releaseTicketsCount);
				}
			}
			SetUpScrollView();
			if (completion != null)
			{
				completion();
			}
		});
	}

	/// <summary>
	/// Records from the response replace earlier records of the same story, so each StoryId keeps
	/// one entry, the last one loaded.
	/// </summary>
	private void MergeReleasedStories(List<UserReleasedStory> loaded)
	{
		if (loaded == null)
		{
			return;
		}
		foreach (var released in loaded)
		{
			releasedStories.RemoveAll(_released => _released.StoryId == released.StoryId);
			releasedStories.Add(released);
		}
	}

	private void SetUpScrollView()
	{
		// The previous page's widgets are destroyed before rebuilding; destroyed entries compare
		// equal to null and are skipped.
		if (Widgets != null)
		{
			foreach (var widget in Widgets)
			{
				if (widget != null)
				{
					Destroy(widget.gameObject);
				}
			}
		}
		Widgets = new List<UIWidget>();

		UIWidget focus = null;
		// The divider is inserted once, before the first unreleased item shown; for released,
		// released, locked, locked it falls between the second and third item.
		bool lineDrawn = false;
		foreach (var story in stories)
		{
			var released = FindReleasedStory(story.Id);
			if (released == null)
			{
				// In Nothing mode an unreleased story is skipped unless it is the next one to be
				// released.
				bool isNextUnlock = nextUnlockStory != null && nextUnlockStory.Id == story.Id;
				if (unReleaseViewType == UnReleaseViewType.Nothing && !isNextUnlock)
				{
					continue;
				}
				if (isDrawUnReleaseLine && !lineDrawn && unReleaseLinePrefab != null)
				{
					Widgets.Add(GameObjectUtil.CreateGameObject(unReleaseLinePrefab.gameObject, scrollView.gameObject).GetComponent<UIWidget>());
					lineDrawn = true;
				}
			}

			var item = CreateScrollViewItem(story, released);
			var itemWidget = ComponentUtil.GetComponent<UIWidget>(item.gameObject);
			Widgets.Add(itemWidget);
			if (story.Id == focusedStoryId)
			{
				focus = itemWidget;
			}
		}

		// 次に解放されるストーリーがページに無ければ最後に鍵付きで出す
		if (unReleaseViewType == UnReleaseViewType.Nothing && nextUnlockStory != null && currentPage == PageCount() - 1
			&& !stories.Exists(_story => _story.Id == nextUnlockStory.Id) && FindReleasedStory(nextUnlockStory.Id) == null)
		{
			// This branch runs only on the last page, and the divider is added here only if no
			// unreleased item on the page has already drawn it.
			if (isDrawUnReleaseLine && !lineDrawn && unReleaseLinePrefab != null)
			{
				Widgets.Add(GameObjectUtil.CreateGameObject(unReleaseLinePrefab.gameObject, scrollView.gameObject).GetComponent<UIWidget>());
			}
			// Passing no release record makes this item use the locked prefab.
			Widgets.Add(ComponentUtil.GetComponent<UIWidget>(CreateScrollViewItem(nextUnlockStory, null).gameObject));
		}

		// focus stays null when focusedStoryId is not among the items built.
		scrollView.Initialize(Widgets, focus);
		UpdatePaging();
	}

	private StoryScrollViewItem CreateScrollViewItem(Story story, UserReleasedStory released)
	{
		// An unreleased story uses the locked prefab when one is assigned, and otherwise the
		// normal prefab.
		var prefab = (released == null && lockedScrollViewItemPrefab != null) ? lockedScrollViewItemPrefab : scrollViewItemPrefab;
		var itemObject = GameObjectUtil.CreateGameObject(prefab.gameObject, scrollView.gameObject);
		var item = ComponentUtil.GetComponent<StoryScrollViewItem>(itemObject);
		// Every item gets the same detail, read and favorite handlers, so all item clicks come
		// back to this view.
		item.Initialize(isStoryTypeVisible, OnClickDetail, OnClickRead, OnClickSetFavorite);
		item.Story = story;
		item.UserReleasedStory = released;
		return item;
	}

	private void UpdatePaging()
	{
		int pageCount = PageCount();
		bool paging = pageCount > 1;
		UIUtil.TrySetActive(pageLabel, paging);
		// With 3 pages on page 0 the label reads "1/3", the previous button is hidden and the next
		// button is shown; with a single page all three are hidden.
		UIUtil.TrySetText(pageLabel, string.Format("{0}/{1}", currentPage + 1, pageCount));
		UIUtil.TrySetActive(previousPageButton, paging && currentPage > 0);
		UIUtil.TrySetActive(nextPageButton, paging && currentPage < pageCount - 1);
	}

	private int PageCount()
	{
		// Rounds up and is at least 1: 25 IDs with perPage 10 gives (25 + 9) / 10 = 3, and 0 IDs
		// gives 1.
		return Mathf.Max((storyIds.Count + perPage - 1) / perPage, 1);
	}

	private List<int> PageStoryIds(int page)
	{
		var ids = new List<int>();
		// Page 2 with perPage 10 and 25 IDs takes indices 20 to 24, which is 5 IDs.
		for (int i = page * perPage; i < storyIds.Count && i < (page + 1) * perPage; i++)
		{
			ids.Add(storyIds[i]);
		}
		return ids;
	}

	private int FirstUnreadStoryId()
	{
		// Only stories already loaded are searched, so at Initialize this is the first page; the
		// first story that is both unread and released wins.
		foreach (var story in stories)
		{
			if (unreadStoryIds.Contains(story.Id) && FindReleasedStory(story.Id) != null)
			{
				return story.Id;
			}
		}
		return 0;
	}

	private UserReleasedStory FindReleasedStory(int storyId)
	{
		return releasedStories.Find(_released => _released.StoryId == storyId);
	}

	private List<Story> ReleasedStoriesInPage()
	{
		// Keeps page order, which fixes the order of seamless reading.
		return stories.FindAll(_story => FindReleasedStory(_story.Id) != null);
	}
}
