/*
 * Shows a material group's drop sprite and material counts. Count updates apply only when they are
 * tagged with the day last set through UpdateDay. The sprite and the count view are both optional
 * and skipped when not assigned.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestDropMaterialCount : MonoBehaviour
{
	[SerializeField]
	private UISprite sprite;

	[SerializeField]
	private MaterialCountView materialCountView;

	/// <summary>
	/// Stays 0 until UpdateDay is called, so only updates for day 0 apply until then.
	/// </summary>
	private int day;

	void Awake()
	{
		if (materialCountView != null)
		{
			materialCountView.ClearCount("{0}");
		}
	}

	public void UpdateSprite(string materialGroupKey, List<int> displayMaterialTypeIds)
	{
		if (sprite != null)
		{
			// The sprite name is built from the group key, so a key of "x" selects
			// "img_produce_drop_x".
			sprite.spriteName = "img_produce_drop_" + materialGroupKey;
		}

		if (materialCountView != null)
		{
			materialCountView.UpdateSprite(materialGroupKey, displayMaterialTypeIds, MaterialsMap.SpriteSizeType.Small);
		}
	}

	public void UpdateDay(int day)
	{
		this.day = day;
	}

	public void UpdateCount(int day, MaterialsMap materialsMap, List<int> displayMaterialTypeIds)
	{
		// Example: after UpdateDay(3), a call to UpdateCount(2, ...) is ignored and a call to
		// UpdateCount(3, ...) is applied.
		if (this.day != day)
		{
			return;
		}

		if (materialCountView == null)
		{
			return;
		}

		materialCountView.UpdateCount(materialsMap, displayMaterialTypeIds, "{0}");
	}
}
