/*
 * List item for a voice that binds the voice to its view model, hides the lock when the user has a
 * UserVoice for it, and passes the click action to the base button.
 */
using GameKit;
using UnityEngine;

public class VoiceScrollViewItem : ButtonWithNowPlayingAudio
{
	public Voice Voice
	{
		get { return voiceViewModel.Entity; }
	}

	[SerializeField] VoiceViewModel voiceViewModel;
	[SerializeField] UISprite NewMark;
	[SerializeField] UISprite lockSprite;

	Voice voice;

	public void Initialize(Voice voice, UserVoice userVoice, System.Action onClick)
	{
		voiceViewModel.BindEntityToView(voice);
		if (userVoice != null)
		{
			lockSprite.gameObject.SetActive(false);
		}
		Initialize(onClick);
	}
}
