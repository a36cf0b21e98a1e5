/*
 * Shows one background with a button per time type. Initialize binds the background and loads its
 * lazy assets straight away. It then sets up each button with the time type matching its position
 * in the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundSelectTimeTypeView : PlainView
{
	[SerializeField]
	private BackgroundViewModel backgroundViewModel;

	[SerializeField]
	private List<BackgroundSelectTimeTypeButton> timeTypes;

	public static GameObject Prefab
	{
		get
		{
			return Resources.Load<GameObject>("Prefabs/Character/BackgroundSelectTimeTypeView");
		}
	}

	public void Initialize(Background background, UserBackground userBackground, int backgroundIdSelected, Background.TimeType timeTypeSelected, System.Collections.Generic.Dictionary<string, Asset> assetDictionary, Action<Background, Background.TimeType> onSelect)
	{
		backgroundViewModel.BindEntityToView(assetDictionary, background);
		// Loaded directly because this view has no scroll-based visibility pass to do it.
		backgroundViewModel.LoadLazyAssets();
		int num = 0;
		foreach (BackgroundSelectTimeTypeButton timeType in timeTypes)
		{
			// Mapping follows list order: the button at index 0 gets TimeTypeByIndex(0), and so
			// on.
			Background.TimeType timeType2 = Background.TimeTypeByIndex(num);
			timeType.Initialize(background, timeType2, userBackground, backgroundIdSelected, timeTypeSelected, assetDictionary, onSelect);
			num++;
		}
	}
}
