/*
 * Fills one page of the still detail view. It binds the still and its shared background to the
 * view model and shows the story labels. An unlocked still reveals its image and message; a locked
 * one shows the blank image and a fixed placeholder message.
 */
using System.Collections.Generic;

using UnityEngine;
using GameKit;

public class StillDetailScrollViewItem : MonoBehaviour
{
	[SerializeField]
	StillViewModel stillViewModel = null;

	[SerializeField]
	UILabel storyTypeNameText = null;

	[SerializeField]
	UILabel storyTitleText = null;

	[SerializeField]
	UILabel storySubTitleText = null;

	[SerializeField]
	UILabel stillMessageText = null;

	[SerializeField]
	UITexture detailBlank = null;

	[SerializeField]
	UITexture detailStill = null;

	public void Initialize(Still entity, Story story, UITexture backgroundLine, Dictionary<string, Asset> assetDictionary, bool unlocked)
	{
		stillViewModel.BindEntityToView(assetDictionary, entity);
		stillViewModel.SetBackgroundImageTexture(backgroundLine);

		// Story type, title and subtitle show in both branches; only the image and the message
		// depend on unlocked.
		if (unlocked)
		{
			UIUtil.TrySetActive(detailBlank, false);
			UIUtil.TrySetActive(detailStill, true);
			
			UIUtil.TrySetText(storyTypeNameText, story.StoryTypeName);
			UIUtil.TrySetText(storyTitleText, story.Title);
			UIUtil.TrySetText(storySubTitleText, story.SubTitle);
			UIUtil.TrySetText(stillMessageText, entity.Message);
		} 
		else
		{
			UIUtil.TrySetActive(detailBlank, true);
			UIUtil.TrySetActive(detailStill, false);

			UIUtil.TrySetText(storyTypeNameText, story.StoryTypeName);
			UIUtil.TrySetText(storyTitleText, story.Title);
			UIUtil.TrySetText(storySubTitleText, story.SubTitle);
			UIUtil.TrySetText(stillMessageText, "？？？？？？");
		}
	}
}
