/*
 * Character profile popup with two pages and an optional unit link. Initialize binds the
 * character, and shows the unit button and binds the unit only when a unit is given. UpdateView
 * sets which page object is active from the page field.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using GameKit;

public class CharacterProfileView : TweenView
{

	// @file tCharacterInfo.prefab
	#region serialize

	[SerializeField]
	CharacterViewModel characterViewModel;
	[SerializeField]
	UnitViewModel unitViewModel;
	[SerializeField]
	UIButton unitDetailButton; // @prefab btn_Forwarding
	[SerializeField]
	GameObject page1; // @prefab Obj_Page1
	[SerializeField]
	GameObject page2; // @prefab Obj_Page2

	#endregion

	#region field

	Action onClickUnit;
	int page = 1;

	#endregion

	#region register method

	public void Initialize(Character character, Unit unit, Dictionary<string, Asset> assetMap, Action onClickUnit)
	{
		this.onClickUnit = onClickUnit;
		characterViewModel.BindEntityToView(assetMap, character);
		if (unit == null)
		{
			UIUtil.TrySetActive(unitDetailButton, false);
			// Clearing the callback makes OnClickUnit do nothing when no unit exists.
			this.onClickUnit = null;
		}
		else
		{
			UIUtil.TrySetActive(unitDetailButton, true);
			unitViewModel.BindEntityToView(assetMap, unit);
		}
		UpdateView();
	}

	#endregion

	#region event handler

	public void OnClickUnit()
	{
		if (onClickUnit != null)
		{
			onClickUnit();
		}
	}

	public void OnClickChangePageButton()
	{
		// Flips between 1 and 2; any other value goes to 1.
		if (page == 1)
		{
			page = 2;
		}
		else
		{
			page = 1;
		}
		UpdateView();
	}

	#endregion

	#region public method

	public static GameObject Prefab
	{
		get
		{
			return Resources.Load<GameObject>("Prefabs/Character/CharacterProfileView");
		}
	}

	#endregion

	#region event handlers


	#endregion

	#region private method

	void UpdateView()
	{
		page1.gameObject.SetActive(page == 1);
		// Exactly one page is active. Initialize does not reset page, so a reused view reopens on
		// the last page shown.
		page2.gameObject.SetActive(page != 1);
	}

	#endregion
}
