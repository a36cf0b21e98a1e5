/*
 * One row of the story list. It binds a Story through the view model, then shows the new badge and
 * the favourite button from the player's released-story record. Setting either Story or
 * UserReleasedStory redraws the row, and clicks are forwarded to the callbacks given in
 * Initialize.
 */
using System;
using UnityEngine;
using GameKit;

public class StoryScrollViewItem : MonoBehaviour
{
	[SerializeField]
	private StoryViewModel storyViewModel;

	[SerializeField]
	private GameObject New;

	[SerializeField]
	private UILabel subTitle;

	[SerializeField]
	private UIButton favoriteButton;

	[SerializeField]
	private UISprite storyType;

	private Action<Story> onClickDetail;
	private Action<Story> onClickRead;
	private Action<StoryScrollViewItem> onClickSetFavorite;

	private Story story;
	public Story Story
	{
		// Returns the view model's bound entity, not the field that the setter writes.
		get { return storyViewModel.Entity; }
		set { story = value; UpdateView(); }
	}

	private UserReleasedStory userReleasedStory;
	public UserReleasedStory UserReleasedStory
	{
		get { return userReleasedStory; }
		set { userReleasedStory = value; UpdateView(); }
	}

	public void Initialize(bool storyTypeIsVisible, Action<Story> onClickDetail, Action<Story> onClickRead, Action<StoryScrollViewItem> onClickSetFavorite)
	{
		UIUtil.TrySetActive(storyType, storyTypeIsVisible);
		this.onClickDetail = onClickDetail;
		this.onClickRead = onClickRead;
		this.onClickSetFavorite = onClickSetFavorite;
	}

	private void UpdateView()
	{
		// UpdateView reads story.SubTitle below, so Story has to be set before UserReleasedStory
		// triggers a redraw.
		storyViewModel.BindEntityToView(story);

		if (New != null)
		{
			// The badge shows only for a released story that has not been read yet.
			New.SetActive(userReleasedStory != null && userReleasedStory.Readed == false);
		}

		// Favouriting is offered only once the story has a released record.
		UIUtil.TrySetActive(favoriteButton, (userReleasedStory != null));

		if (favoriteButton != null)
		{
			favoriteButton.normalSprite = FavoriteSpriteName;
		}

		UIUtil.TrySetText(subTitle, string.Format(AppLocalization.Dictionary.StoryListSubTitleFormat, story.SubTitle));
	}

	string FavoriteSpriteName
	{
		get
		{
			if (userReleasedStory != null && userReleasedStory.Favorite)
			{
				return "btn_favo_active";
			}
			else
			{
				return "btn_favo_inactive";
			}
		}
	}

	public void OnClickDetail()
	{
		onClickDetail(story);
	}

	public void OnClickRead()
	{
		onClickRead(story);
	}

	public void OnClickFavorite()
	{
		onClickSetFavorite(this);
	}
}
