/*
 * Fills one label per jewel type with the owned count, read from the given map.
 */
using System.Collections.Generic;
using UnityEngine;

public class JewelView : TweenView
{
	[SerializeField]
	private List<UILabel> jewelCountLabels;

	public static GameObject Prefab {get{return Resources.Load<GameObject>("Prefabs/Common/JewelView");}}

	public void Initialize(Dictionary<Jewel.Type, int> jewelsCountMap)
	{
		// Labels map in list order to Jewel.Type values counting from 1, so the first label shows
		// (Jewel.Type)1. A type missing from the map shows 0.
		int index = 1;
		foreach(var label in jewelCountLabels)
		{
			var jewelType = (Jewel.Type)index;
			var jewelCount = 0;
			if(jewelsCountMap.ContainsKey(jewelType))
			{
				jewelCount = jewelsCountMap[jewelType];
			}
			GameKit.UIUtil.TrySetText(label, string.Format(AppLocalization.Dictionary.RoadDialogOwnCount, jewelCount));
			index++;
		}
	}
}
