/*
 * A button with a now-playing mark. Initialize forwards clicks to the handler. SetNowPlaying shows
 * exactly one of two marks.
 */
using System;
using UnityEngine;

public class ButtonWithNowPlayingAudio : MonoBehaviour
{
	[SerializeField]
	private UISprite NowPlayingMark;

	[SerializeField]
	private UISprite NowNotPlayingMark;

	public void Initialize(Action onClick)
	{
		// Adds another listener on each call.
		TouchEventListener touchEventListener = TouchEventListener.Get(base.gameObject);
		touchEventListener.onClick += delegate
		{
			if (onClick != null)
			{
				onClick();
			}
		};
	}

	public void SetNowPlaying(bool value)
	{
		// Both marks are hidden first so only one can end up active.
		NowPlayingMark.gameObject.SetActive(value: false);
		NowNotPlayingMark.gameObject.SetActive(value: false);
		if (value)
		{
			NowPlayingMark.gameObject.SetActive(value: true);
		}
		else
		{
			NowNotPlayingMark.gameObject.SetActive(value: true);
		}
	}
}
