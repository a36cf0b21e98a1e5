/*
 * Sets a story's type badge. Main hides it, Event and Gacha share the yellow Event badge, and
 * Character gets the blue one.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoryTypeLabelView : MonoBehaviour
{
	[SerializeField]
	private UISprite Sprite;
	[SerializeField]
	private UILabel Label;

	public void SetStoryType(Story.StoryType storyType)
	{
		// Any type not listed here leaves the badge as it was.
		switch (storyType)
		{
			case Story.StoryType.Main:
				// Only the sprite's object is hidden; the label text is left unchanged.
				Sprite.gameObject.SetActive(false);
				break;

			case Story.StoryType.Event:
			case Story.StoryType.Gacha:
				Label.SetText(AppLocalization.Dictionary.StoryFilterEvent);
				Sprite.spriteName = "9s_gauge_yellow";
				Sprite.gameObject.SetActive(true);
				break;
			
			case Story.StoryType.Character:
				Label.SetText(AppLocalization.Dictionary.StoryFilterCharacter);
				Sprite.spriteName = "9s_gauge_blue";
				Sprite.gameObject.SetActive(true);
				break;
		}
	}
}
