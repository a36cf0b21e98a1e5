/*
 * Popup shown when a story unlocks. SetMainStory fills in the message and hides the popup,
 * PlayAnimation plays the unlock animation and reveals the popup when it ends, and OnClickReadNow
 * opens the story viewer. The readNow flag tells close() whether the popup was left without
 * reading, which is the only case that raises OnCancel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using GameKit;

public class UnlockStoryView : TweenView
{
	public static GameObject Prefab
	{
		get { return (GameObject)Resources.Load("Prefabs/Story/UnlockStoryView"); }
	}

	[SerializeField]
	private LocalizedLabel Description;
	[SerializeField]
	private LocalizedLabel Note;

	[SerializeField]
	private UIButton readNowButton;

	public System.Action OnStoryComplete { get; set; }
	public System.Action OnCancel { get; set; }

	private Story story;
	
	private SsMotionView ssMotionView;

	/// <summary>
	/// Set just before Close in OnClickReadNow so that close() can tell reading apart from
	/// dismissal.
	/// </summary>
	private bool readNow = false;

	public void SetMainStory(Chapter chapter, Story story, bool useKey = false)
	{
		this.story = story;

		string description = string.Empty;
		
		// With a key, every type uses the ticket wording and the note is filled in; without a key
		// the note is not touched.
		if (useKey)
		{
			switch (story.Type)
			{
				case Story.StoryType.Main:
					description = string.Format(AppLocalization.Dictionary.UnlockMainStoryByTicketMessage, story.Title, story.SubTitle);
					break;
				case Story.StoryType.Character:
					description = string.Format(AppLocalization.Dictionary.UnlockCharacterStoryByTicketMessage, story.Title, story.SubTitle);
					break;
				case Story.StoryType.Event:
					description = string.Format(AppLocalization.Dictionary.UnlockEventStoryByTicketMessage, chapter.Name, story.Title, story.SubTitle);
					break;
				case Story.StoryType.Gacha:
					description = string.Format(AppLocalization.Dictionary.UnlockGachaStoryByTicketMessage, chapter.Name, story.Title, story.SubTitle);
					break;
			}
			Note.SetText(AppLocalization.Dictionary.UnlockStoryByTicketNote);
		}
		else
		{
			switch (story.Type)
			{
				case Story.StoryType.Main:
					// Only the Main message without a key also shows the player's current level.
					description = string.Format(AppLocalization.Dictionary.UnlockMainStoryMessage, Service<UserService>.SharedInstance.User.Level, chapter.Name, story.Title, story.SubTitle);
					break;
				case Story.StoryType.Character:
					description = string.Format(AppLocalization.Dictionary.UnlockCharacterStoryMessage, story.Title, story.SubTitle);
					break;
				case Story.StoryType.Event:
					description = string.Format(AppLocalization.Dictionary.UnlockEventStoryMessage, chapter.Name, story.Title, story.SubTitle);
					break;
				case Story.StoryType.Gacha:
					description = string.Format(AppLocalization.Dictionary.UnlockGachaStoryMessage, chapter.Name, story.Title, story.SubTitle);
					break;
			}
		}

		Description.SetText(description);

		// Stays hidden until the animation in PlayAnimation finishes.
		gameObject.SetActive(false);
	}

	public void PlayAnimation()
	{
		Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.AnimationUnlockStory,
			(Asset _asset) =>
			{
				var asset = new SsAnimationAsset();
				asset.Initialize(_asset);
                Script_SpriteStudio_Root partsRoot = asset.GetRootPrefab(story.UnlockAnimationPartsRoot);

                // Placed one layer above this view so that the animation draws over it.
                ssMotionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, (LayerDefine.LayerDepth)(Layer.LayerDepth + 1));
				ssMotionView.PlayOnce(partsRoot, Vector3.zero, false, go =>
				{
					gameObject.SetActive(true);

					// Until the main story tutorial checkpoint is passed, a tap guide appears on
					// the read button, and tapping it reads the story.
					if (!TutorialConductor.IsPassedCheckPoint(TutorialConductor.CheckPointType.MainStory))
					{
						TutorialConductor.ViewTapGuide(readNowButton, (_view) =>
						{
							OnClickReadNow();
						});
					}
				});
				// The sound starts when the animation starts, not when the popup appears.
				CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.GetCard5);
			});
	}
	
	public void OnClickReadNow()
	{
			// Fetched before Close so that the finish callback can still restore the parent's BGM.
			var parent = this.ParentController();
			StoryViewer.View(new ControllerParameter
		{
			{StoryController.ParameterKey.Story, story},
			{StoryViewer.ParameterKey.StoryViewType, StoryViewer.StoryViewType.Normal},
			{StoryViewer.ParameterKey.IsRemoveOnFinish, true},
		}, () =>
		{
			parent.PlayBGM();
			// A next controller named in the story takes precedence; OnStoryComplete runs only
			// when none is named.
			if (!string.IsNullOrEmpty(story.NextControllerName))
			{
				AppApplication.SwitchController(story.NextControllerName, story.NextControllerParameter);
			}
			else if (OnStoryComplete != null)
			{
				OnStoryComplete();
			}
		});
		readNow = true;
		Close();
	}

	protected override void close()
	{
		if (ssMotionView != null)
		{
			ssMotionView.Close();
		}
		// OnCancel runs only when the popup closes without Read Now.
		if (!readNow)
		{
			if (OnCancel != null)
			{
				OnCancel();
			}
		}
	}
}
