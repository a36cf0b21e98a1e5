/*
 * One BGM entry in a settings list. Initialize wires clicks to the caller's handler with the bound
 * entity and binds the BGM. Released entries get a click sound and no lock, and unreleased ones
 * lose any sound. SetVisible keeps lazy assets loaded for the entry marked as the current setting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BgmScrollViewItem : MonoBehaviour
{
	[SerializeField]
	private BgmViewModel bgmViewModel;

	[SerializeField]
	private UISprite nowSetting;

	[SerializeField]
	private UISprite lockSprite;

	public Bgm Bgm
	{
		get
		{
			return bgmViewModel.Entity;
		}
	}

	public void Initialize(Bgm bgm, bool released, Dictionary<string, Asset> assetMap, Action<Bgm> onClick)
	{
		TouchEventListener touchEventListener = TouchEventListener.Get(base.gameObject);
		// The listener captures this call's onClick, and each Initialize adds another listener.
		touchEventListener.onClick += delegate
		{
			if (onClick != null)
			{
				onClick(bgmViewModel.Entity);
			}
		};
		bgmViewModel.BindEntityToView(assetMap, bgm);
		if (released)
		{
			// The lock is only hidden here; an unreleased entry keeps its prefab lock state.
			lockSprite.gameObject.SetActive(value: false);
			NGUITools.AddMissingComponent<PlayAudio>(base.gameObject).Type = PlayAudio.AudioType.SmallTransition;
		}
		else
		{
			PlayAudio component = base.gameObject.GetComponent<PlayAudio>();
			if (component)
			{
				UnityEngine.Object.Destroy(component);
			}
		}
	}

	public void SetNowSetting(bool value)
	{
		GameKit.UIUtil.TrySetActive(nowSetting, value);
	}

	public void SetVisible(bool state)
	{
		if (state)
		{
			bgmViewModel.LoadLazyAssets();
		}
		else if (!(nowSetting != null) || !nowSetting.gameObject.activeSelf)
		{
			bgmViewModel.UnloadLazyAssets();
		}
	}
}
