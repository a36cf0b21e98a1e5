/*
 * Scroll list item for one mini costume: it binds the costume to its view model, shows a lock on
 * costumes not yet released and reports clicks only for released ones. SetVisible loads or unloads
 * the lazy assets, and SetNowSetting marks the costume currently in use.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class MiniCostumeScrollViewItem : MonoBehaviour
{
	[SerializeField]
	MiniCostumeViewModel viewModel;
	[SerializeField]
	UISprite nowSettingSprite;
	[SerializeField]
	UISprite lockSprite;

	Action<MiniCostume> onClickCostume;

	public MiniCostume Entity => viewModel.Entity;

	public void Initialize(
		MiniCostume miniCostume,
		bool isReleased,
		Dictionary<string, Asset> assetDictionary,
		Action<MiniCostume> onClickCostume)
	{
		viewModel.BindEntityToView(assetDictionary, miniCostume);
		viewModel.LoadLazyAssets();
		UIUtil.TrySetActive(nowSettingSprite, false);
		// Button feedback components are added first and destroyed again for locked costumes, so a
		// locked item gives no click effect or sound, and its click action stays unset.
		NGUITools.AddMissingComponent<ButtonEffectFunction>(gameObject);
		NGUITools.AddMissingComponent<PlayAudio>(gameObject);

		if (isReleased)
		{
			UIUtil.TrySetActive(lockSprite, false);
			this.onClickCostume = onClickCostume;
		}
		else
		{
			UIUtil.TrySetActive(lockSprite, true);
			Destroy(gameObject.GetComponent<ButtonEffectFunction>());
			Destroy(gameObject.GetComponent<PlayAudio>());
		}
	}

	public void OnClickCostume()
	{
		if (onClickCostume != null)
		{
			onClickCostume(Entity);
		}
	}

	public void SetNowSetting(bool isNowSetting)
	{
		UIUtil.TrySetActive(nowSettingSprite, isNowSetting);
	}

	public void SetVisible(bool state)
	{
		// The costume marked as now setting keeps its assets loaded even when it is not visible.
		if (state || nowSettingSprite.isActiveAndEnabled)
		{
			viewModel.LoadLazyAssets();
		}
		else
		{
			viewModel.UnloadLazyAssets();
		}
	}
}
