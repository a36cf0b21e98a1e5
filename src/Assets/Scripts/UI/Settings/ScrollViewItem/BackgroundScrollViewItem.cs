/*
 * One background entry in a settings list. Initialize binds the background, starts the entry
 * locked, and unlocks it if the user owns it; otherwise it removes any click sound. The click
 * listener reads the onClick field when it fires, so Release can unlock the entry and swap the
 * handler later. SetVisible loads lazy assets when shown but keeps them loaded while the entry is
 * marked as the current setting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundScrollViewItem : MonoBehaviour
{
	[SerializeField]
	private BackgroundViewModel backgroundViewModel;

	[SerializeField]
	private UISprite nowSetting;

	[SerializeField]
	private UISprite lockSprite;

	private Action<Background> onClick;

	public Background Background
	{
		get
		{
			return backgroundViewModel.Entity;
		}
	}

	public void Initialize(Background background, UserBackground userBackground, Dictionary<string, Asset> assetMap, Action<Background> onClick)
	{
		// Stored in a field so the listener below always uses the latest handler.
		this.onClick = onClick;
		TouchEventListener touchEventListener = TouchEventListener.Get(base.gameObject);
		// Adds a listener on every Initialize call rather than replacing earlier ones.
		touchEventListener.onClick += delegate
		{
			if (this.onClick != null)
			{
				this.onClick(backgroundViewModel.Entity);
			}
		};
		backgroundViewModel.BindEntityToView(assetMap, background);
		GameKit.UIUtil.TrySetActive(lockSprite, isVisible: true);
		if (userBackground != null)
		{
			Unlock();
		}
		else
		{
			// Locked entries have any existing click sound removed.
			PlayAudio component = base.gameObject.GetComponent<PlayAudio>();
			if (component)
			{
				UnityEngine.Object.Destroy(component);
			}
		}
	}

	public void Release(Action<Background> action)
	{
		Unlock();
		onClick = action;
	}

	public void SetNowSetting(int backgroundIdSelected, Background.TimeType timeTypeSelected)
	{
		GameKit.UIUtil.TrySetActive(nowSetting, isVisible: false);
		// Only the background id is compared, so the mark appears whatever time type is selected.
		if (backgroundIdSelected == backgroundViewModel.Entity.Id)
		{
			GameKit.UIUtil.TrySetActive(nowSetting, isVisible: true);
		}
	}

	public void SetVisible(bool state)
	{
		if (state)
		{
			backgroundViewModel.LoadLazyAssets();
		}
		else if (!(nowSetting != null) || !nowSetting.gameObject.activeSelf)
		{
			backgroundViewModel.UnloadLazyAssets();
		}
	}

	private void Unlock()
	{
		GameKit.UIUtil.TrySetActive(lockSprite, isVisible: false);
		// Adds the click sound only if missing, so repeated unlocks do not stack components.
		NGUITools.AddMissingComponent<PlayAudio>(base.gameObject).Type = PlayAudio.AudioType.SmallTransition;
	}
}
