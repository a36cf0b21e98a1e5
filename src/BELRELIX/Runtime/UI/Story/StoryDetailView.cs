/*
 * Detail dialog for one story. Initialize fills the title and season labels and builds a centred
 * row of character items. It also binds the writer and switches the button label to the release
 * text when the user has not released the story. The read button closes the dialog and passes the
 * story to OnClickRead when it is released, or to OnClickRelease otherwise.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class StoryDetailView : TweenView
{
	[SerializeField]
	UILabel Title;
	[SerializeField]
	UILabel Season;
	[SerializeField]
	StoryWriterViewModel storyWriterViewModel;
	[SerializeField]
	GKUIScrollView scrollView;
	[SerializeField]
	NavigationButton readButton;

	Story story;
	UserReleasedStory userReleasedStory;
	List<Character> characters;
	Dictionary<string, Asset> assets;

	public static GameObject Prefab
	{
		get
		{
			return Resources.Load<GameObject>("Prefabs/Story/StoryDetailView");
		}
	}
	
	public System.Action<Story> OnClickRead { get; set; }
	public System.Action<Story> OnClickRelease { get; set; }

	public void Initialize(Story story, StoryWriter storyWriter, UserReleasedStory userReleasedStory, List<Character> characters, Dictionary<string, Asset> assets)
	{   
		this.story = story;
		this.userReleasedStory = userReleasedStory;
		this.assets = assets;
		this.characters = characters;

		Title.TrySetText(string.Format("{0} {1}", story.Title, story.SubTitle));
		// Without a season description only the season name shows; otherwise the description
		// follows in 「」 brackets.
		if (string.IsNullOrEmpty(story.SeasonDescription))
		{
			Season.TrySetText(story.SeasonName);
		}
		else
		{
			Season.TrySetText(string.Format("{0}「{1}」", story.SeasonName, story.SeasonDescription));	
		}


		if (userReleasedStory == null)
		{
			readButton.Label.text = AppLocalization.Dictionary.StoryReleaseLabel;
		}

		SetUpScrollView();
		storyWriterViewModel.BindEntityToView(storyWriter);
	}


	public void OnClickReadButton()
	{
		Close();
		if (userReleasedStory != null && OnClickRead != null)
		{
			OnClickRead(story);
		}
		
		if (userReleasedStory == null && OnClickRelease != null)
		{
			Close();
			OnClickRelease(story);
		}
	}
	
	public void SetUpScrollView()
	{
		List<ScrollViewItem> items = new List<ScrollViewItem>();
		foreach (var character in characters)
		{
			items.Add(CreateScrollViewItem(character));
		}

		scrollView.Initialize(items);
		// Shifts the row by half the panel width, minus the first item's offset, minus half the
		// extra span of the other items, using the first item's width for all of them. With width
		// 100, a 600 wide panel and 3 items this gives 75 and 300 - 75 - 100 = 125.
		if (items.Count > 0)
		{
			float firstItemPos = items[0].ItemWidth / 2f + 25;
            float marginOffsetX = (scrollView.GetScrollView().panel.width / 2f - firstItemPos) - 
                ((items.Count - 1) * items[0].ItemWidth / 2f);
			scrollView.GetScrollView().MoveRelative(new Vector3(marginOffsetX, 0,0));
		}
	}
	
	ScrollViewItem CreateScrollViewItem(Character character)
	{
		GameObject prefab = scrollView.ScrollViewItemPrefab;
		GameObject gameObject = GameObjectUtil.CreateGameObject(prefab, this.gameObject);

		var characterViewModel = ComponentUtil.GetComponent<CharacterViewModel>(gameObject);
		characterViewModel.BindEntityToView(assets, character);
		characterViewModel.LoadLazyAssets();

		// With UIDragScrollView off, drags that start on a character item do not scroll the view.
		gameObject.GetComponent<UIDragScrollView>().enabled = false;

		var item = gameObject.GetComponent<ScrollViewItem>();
		return item;
	}
}
