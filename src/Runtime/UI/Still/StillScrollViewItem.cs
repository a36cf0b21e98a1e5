/*
 * One row of still thumbnails: entities fill the view model slots in order, extra slots are
 * hidden, and SetVisible loads or unloads the assets of every slot.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using GameKit;

public class StillScrollViewItem : MonoBehaviour
{
	[SerializeField]
	StillViewModel[] viewModels = null;
		
	public void Initialize(List<Still> entities, Dictionary<string, Asset> assetDictionary, Action<Still> onClick)
	{
		for(int i = 0; i < viewModels.Length; i++)
		{
			var viewModel = viewModels[i];
			
			if (entities.Count > i) 
			{
				// Declared inside the loop so each button's handler passes its own still.
				var entity = entities[i];
				viewModel.BindEntityToView(assetDictionary, entity);
				
				var button = viewModel.gameObject.GetComponent<UIButton>();
				if (button != null)
				{
					EventDelegate.Add(button.onClick, () => 
					{
						onClick(entity);
					});
				}
			} 
			else
			{
				UIUtil.TrySetActive(viewModel, false);
			}
		}
	}

	public void SetVisible(bool state)
	{
		if(state == true)
		{
			foreach(var viewModel in viewModels)
			{
				viewModel.LoadAsset();
			}
		}
		else
		{
			foreach(var viewModel in viewModels)
			{
				viewModel.UnloadAsset();
			}
		}
	}
}
