/*
 * Scroll item for one exchangeable present that shows the present, the materials it needs and a
 * receive button whose text and state come from the user's receive button status. Initialize sets
 * the fixed parts once, including graying the icons of materials the present needs none of.
 * UpdateView is called with new user data and colors each count label by whether the user holds
 * enough. Sprites and labels are matched to material ids by position, in the key order of
 * RequiredMaterialsMap.
 */
using System;
using GameKit;
using System.Collections.Generic;
using UnityEngine;

public class CollaboEventMaterialExchangeScrollViewItem : MonoBehaviour
{
	[SerializeField]
	CollaboEventPresentViewModel viewModel;
	[SerializeField]
	UISprite icon;
	[SerializeField]
	MaterialCountView requiredMaterialCountView;
	[SerializeField]
	List<UISprite> materialSprites;
	[SerializeField]
	List<UILabel> materialCountLabels;
	[SerializeField]
	NavigationButton receiveButton;

	CollaboEventPresent collaboEventPresent;
	Dictionary<string, Asset> assetDictionary;
	Action onClickReceive;

	public void Initialize(CollaboEventPresent collaboEventPresent, string materialGroupKey, Dictionary<string, Asset> assetDictionary, Action onClickReceive)
	{
		this.collaboEventPresent = collaboEventPresent;
		this.assetDictionary = assetDictionary;
		this.onClickReceive = onClickReceive;
		viewModel.BindEntityToView(assetDictionary, collaboEventPresent);

		if (icon != null)
		{
			icon.MakePixelPerfect();
		}

		if (requiredMaterialCountView != null)
		{
			// The map's key order decides which sprite and label each material gets; sprites or
			// ids beyond the shorter list are skipped.
			var materialIds = new List<int>(collaboEventPresent.RequiredMaterialsMap.Map.Keys);
			requiredMaterialCountView.UpdateSprite(materialGroupKey, materialIds, MaterialsMap.SpriteSizeType.Middle);

			var index = 0;
			foreach (UISprite sprite in materialSprites)
			{
				if (!ListUtil.IsIndexInside(materialIds, index))
				{
					break;
				}

				var materialId = materialIds[index];
				var requiredMaterialCount = collaboEventPresent.RequiredMaterialsMap.Get(materialId);

				if (requiredMaterialCount == 0)
				{
					// The gray suffix selects a differently named sprite for materials with a
					// required count of zero.
					sprite.spriteName += "_gray";
				}

				index++;
			}

			requiredMaterialCountView.UpdateCount(
				collaboEventPresent.RequiredMaterialsMap,
				materialIds,
				AppLocalization.Dictionary.CollaboEventExchangeMaterialCountFormat);
		}
	}

	public void UpdateView(CollaboEventUser collaboEventUser)
	{
		// The button starts as a disabled gray default and is upgraded only when a status exists;
		// a status that is not receivable shows its own text but stays gray and disabled.
		receiveButton.ChangeText(AppLocalization.Dictionary.RookieMissionNotCleared);
		receiveButton.ChangeButtonType(NavigationButton.ButtonType.SmallGray);
		receiveButton.DisableButton();

		if (collaboEventUser.ReceiveButtonStatusMap != null)
		{
			ReceiveButtonStatus receiveButtonStatus = collaboEventUser.ReceiveButtonStatusMap.Get(collaboEventPresent.Id);
			if (receiveButtonStatus != null)
			{
				receiveButton.ChangeText(receiveButtonStatus.ButtonText);

				if (receiveButtonStatus.Receivable)
				{
					receiveButton.ChangeButtonType(NavigationButton.ButtonType.SmallYellow);
					receiveButton.EnableButton();
				}
			}
		}

		if (materialCountLabels != null)
		{
			var materialIds = new List<int>(collaboEventPresent.RequiredMaterialsMap.Map.Keys);

			var index = 0;
			foreach (UILabel label in materialCountLabels)
			{
				if (!ListUtil.IsIndexInside(materialIds, index))
				{
					break;
				}

				var materialId = materialIds[index];
				var requiredCount = collaboEventPresent.RequiredMaterialsMap.Get(materialId);
				var count = 0;
				if (collaboEventUser.MaterialsMap != null)
				{
					count = collaboEventUser.MaterialsMap.Get(materialId);
				}

				// Example: needing 3 and holding 5 gives light blue, holding 2 gives light red,
				// and needing 0 is always gray. When the user has no materials map, every held
				// count is 0.
				if (requiredCount == 0)
				{
					label.color = AppColor.Get(AppColor.Type.Gray);
				}
				else if (count >= requiredCount)
				{
					label.color = AppColor.Get(AppColor.Type.LightBlue);
				}
				else
				{
					label.color = AppColor.Get(AppColor.Type.LightRed);
				}

				index++;
			}
		}
	}

	public void OnClickReceive()
	{
		if (onClickReceive != null)
		{
			onClickReceive();
		}
	}
}
