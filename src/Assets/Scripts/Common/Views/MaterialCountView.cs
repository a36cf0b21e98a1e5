/*
 * Fills a row of material icons and count labels by position: entry i of displayTypeIds drives
 * sprite i and label i. Slots that have no matching id are hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using GameKit;

public class MaterialCountView : MonoBehaviour
{

	[SerializeField] UISprite titleSprite;

	[SerializeField] List<UISprite> materialSprites;
	[SerializeField] List<UILabel> materialCountLabels;

	public void UpdateSprite(string materialGroupKey, List<int> displayTypeIds, MaterialsMap.SpriteSizeType type)
	{
		if (titleSprite != null) {
			titleSprite.spriteName = MaterialsMap.TitleSpriteName(materialGroupKey);
		}
		if (materialSprites == null) {
			return;
		}
		var idx = 0;
		foreach (var sprite in materialSprites) {
			// Each sprite is hidden first and shown again only when an id exists at its index, so
			// extra sprites stay hidden.
			sprite.TrySetActive(false);
			if (displayTypeIds.IsIndexInside(idx)) {
				sprite.spriteName = MaterialsMap.SpriteName(materialGroupKey, displayTypeIds[idx], type);
				sprite.TrySetActive(true);
			}
			++idx;
		}
	}

	public void ClearCount(string format = "{0}")
	{
		if (materialCountLabels == null) {
			return;
		}

		foreach (var label in materialCountLabels) {
			// Every label shows 0 in the given format, whether or not it is in use.
			label.TrySetText(string.Format(format, TextUtil.NumberFormat(0)));
		}
	}

	public void UpdateCount(IntIntMapEntity materialsMap, List<int> displayTypeIds, string format = "{0}")
	{
		if (materialCountLabels == null || materialsMap == null) {
			return;
		}
		// Resets all labels first, so an id missing from materialsMap shows 0 rather than an old
		// count.
		ClearCount(format);
		var idx = 0;
		foreach (var label in materialCountLabels) {
			label.TrySetActive(false);
			if (displayTypeIds.IsIndexInside(idx)) {
				var materialId = displayTypeIds[idx];
				if (materialsMap.ContainsKey(materialId)) {
					label.TrySetText(string.Format(format, TextUtil.NumberFormat(materialsMap[materialId])));
				}
				label.TrySetActive(true);
			}
			++idx;
		}
	}
}
