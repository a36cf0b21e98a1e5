/*
 * Fills a story detail modal. Initialize sets the title, requests the unlock condition text (its
 * callback fills the label later), and builds a scroll view of the story's characters, centered in
 * the panel. The read button closes the view and forwards the story only when a released-story
 * record exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ManagementStoryDetailView : TweenView {
	[SerializeField]
	UILabel title;
	[SerializeField]
	GameKit.GKUIScrollView scrollView;
	[SerializeField]
	UILabel unlockCondition;

	Story story;
	UserReleasedStory userReleasedStory;
	List<Character> characters;
	Dictionary<string, Asset> assets;
	
	private Action<Story> onClickRead;

	public void Initialize (Story story, UserReleasedStory userReleasedStory, List<Character> characters, Dictionary<string, Asset> assets, Action<Story> onClickRead)
	{
		this.story = story;
		this.userReleasedStory = userReleasedStory;
		this.characters = characters;
		this.assets = assets;
		this.onClickRead = onClickRead;

		GameKit.UIUtil.TrySetText (title, string.Format ("{0} {1}", story.Title, story.SubTitle));

		UnlockConditionUtil.SendRequestForConditionText (story.UnlockCondition, this.ParentController (), (string _conditionText) => {
			GameKit.UIUtil.TrySetText (unlockCondition, _conditionText);
		});
		SetUpScrollView ();
	}

    /** ボタンのタップ - 読むボタン **/
	public void OnClickReadButton ()
	{
		// Close runs first, so for a locked story the button only closes the view.
		Close ();
		if (null != userReleasedStory && null != onClickRead) {
			this.onClickRead (story);
		}
	}

	public void SetUpScrollView ()
	{
		List<ScrollViewItem> scrollViewItems = new List<ScrollViewItem>();
		foreach (Character character in characters )
		{
			scrollViewItems.Add(CreateScrollViewItem(character));
		}
		this.scrollView.Initialize (scrollViewItems, 0);

		if( scrollViewItems.Count > 0)
		{
			// Centers the row, assuming every item has item 0's width and the first item's center
			// sits 25 plus half a width from the left edge. For example, with a panel of 600, a
			// width of 100 and 3 items, leftEnd is 75 and the shift is 300 - 75 - 100 = 125, which
			// moves the row center from 175 to 300.
			float leftEndPosition = 25.0f + scrollViewItems[0].ItemWidth / 2.0f;
			float currentPosition = this.scrollView.GetScrollView().panel.width / 2.0f - leftEndPosition - (scrollViewItems.Count - 1) * scrollViewItems[0].ItemWidth / 2.0f;

			this.scrollView.GetScrollView().MoveRelative(new Vector3(currentPosition, 0.0f, 0.0f));
		}
	}

	ScrollViewItem CreateScrollViewItem(Character character)
	{
		GameObject obj = GameKit.GameObjectUtil.CreateGameObject (this.scrollView.ScrollViewItemPrefab, this.gameObject);
		CharacterViewModel item = obj.GetComponent<CharacterViewModel> ();
		item.BindEntityToView (assets, character);
		item.LoadLazyAssets ();
		// Disabling drag on each item stops touches on the characters from scrolling the list.
		obj.GetComponent<UIDragScrollView> ().enabled = false;
		return obj.GetComponent<ScrollViewItem> ();
	}
}
