/*
 * Fills a cost row with the jewel icon chosen by type index, plus the required and owned counts,
 * each formatted through its own localized template.
 */
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class CostJewelView : MonoBehaviour {
	[SerializeField]
	private UISprite JewelSprite;
	
	[SerializeField]
	private UILabel RequiredCount;
	
	[SerializeField]
	private UILabel OwnCount;
	
	public void Initialize(int jewelType, int requiredCount, int ownCount)
	{
		JewelSprite.spriteName = Jewel.SpriteNames [jewelType];
		RequiredCount.SetText (string.Format (
			AppLocalization.Dictionary.JewelCount,
			requiredCount
			));
		OwnCount.SetText (string.Format (
			AppLocalization.Dictionary.RoadDialogOwnCount,
			ownCount
			));
	}
}
